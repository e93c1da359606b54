/*
 * Answers window queries and sets dialog controls through user32 P/Invoke, or, when the platform
 * reports Unix, through this process's Windows Forms controls; NoUser32 picks the branch inside
 * each public method that has both. In the Forms branch a handle is resolved with
 * Control.FromHandle, a dialog item is the child control named by its decimal ID, and window
 * searches walk Descendants. The user32 searches run EnumChildWindows with a callback that either
 * collects every handle or stops at the first one the predicate accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SystemEx
{
    /// <summary>
    /// Holds just the handle of one window found by GetAllChildWindows.
    /// </summary>
    public class WindowInformation
    {
        public IntPtr Handle { get; set; }
    }

    /// <summary>
    /// Win32 window calls: finding windows and setting dialog controls by their IDs. Where there is no user32
    /// (Mono), the same calls work on this process's Windows Forms windows; a control's Name is its dialog ID.
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// The SetWindowLongPtr index that sets a window's owner.
        /// </summary>
        public const int GWLP_HWNDPARENT = -8;
        private const int BM_SETCHECK = 0x00F1;
        private const int CB_SELECTSTRING = 0x014D;

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// Read once at type initialization; every public method with a Forms branch checks it.
        /// </summary>
        private static readonly bool NoUser32 = Environment.OSVersion.Platform == PlatformID.Unix;

        /// <summary>The windows under the parent (under none: every open form), depth first.</summary>
        private static IEnumerable<Control> Descendants(IntPtr parent)
        {
            // A zero parent means top level, so the open forms are the roots; a handle with no
            // Forms control yields no children.
            var children = parent == IntPtr.Zero ? Application.OpenForms.Cast<Control>() : Control.FromHandle(parent)?.Controls.Cast<Control>();
            // ToList copies each child list when that level is reached, while the recursion stays
            // lazy as the caller enumerates; reading c.Handle makes Forms create a handle for a
            // control that has none yet.
            return (children ?? Enumerable.Empty<Control>()).ToList().SelectMany(c => new[] { c }.Concat(Descendants(c.Handle)));
        }

        /// <summary>
        /// Finds the child whose Name is the ID in decimal, e.g. 1001 looks for "1001"; a missing
        /// control or dialog gives null.
        /// </summary>
        private static Control Item(IntPtr dialog, int id) => Control.FromHandle(dialog)?.Controls[id.ToString()];

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder text, int maxCount);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string text);
        [DllImport("user32.dll")]
        private static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
        private static extern bool IsWindowVisible32(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "IsWindow")]
        private static extern bool IsWindow32(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "GetWindow")]
        private static extern IntPtr GetWindow32(IntPtr hWnd, int uCmd);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        public static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr newLong);

        /// <summary>
        /// In the Forms branch a handle that belongs to no control counts as not visible.
        /// </summary>
        public static bool IsWindowVisible(IntPtr hWnd) => NoUser32 ? Control.FromHandle(hWnd)?.Visible == true : IsWindowVisible32(hWnd);
        public static bool IsWindow(IntPtr hWnd) => NoUser32 ? Control.FromHandle(hWnd) != null : IsWindow32(hWnd);

        /// <summary>Without user32 only uCmd 5 (the first child) is answered.</summary>
        public static IntPtr GetWindow(IntPtr hWnd, int uCmd)
        {
            // uCmd is ignored here: the answer is the first control in Controls, or IntPtr.Zero.
            if (NoUser32)
                return Control.FromHandle(hWnd)?.Controls.Cast<Control>().FirstOrDefault()?.Handle ?? IntPtr.Zero;
            return GetWindow32(hWnd, uCmd);
        }

        public static IEnumerable<WindowInformation> GetAllChildWindows(IntPtr parent)
        {
            var windows = new List<WindowInformation>();
            EnumChildWindows(parent, (hWnd, lParam) =>
            {
                // The callback returns true so EnumChildWindows goes on through every descendant.
                windows.Add(new WindowInformation { Handle = hWnd });
                return true;
            }, IntPtr.Zero);
            return windows;
        }

        /// <summary>
        /// The first descendant of the parent that the predicate accepts, else IntPtr.Zero.
        /// </summary>
        public static IntPtr FindWindow(IntPtr parent, Func<IntPtr, bool> predicate)
        {
            if (NoUser32)
                return Descendants(parent).Select(c => c.Handle).FirstOrDefault(predicate);
            IntPtr found = IntPtr.Zero;
            EnumChildWindows(parent, (hWnd, lParam) =>
            {
                // Returning false stops the enumeration at the first match.
                if (!predicate(hWnd))
                    return true;
                found = hWnd;
                return false;
            }, IntPtr.Zero);
            return found;
        }

        public static string GetWindowText(IntPtr hWnd)
        {
            if (NoUser32)
                return Control.FromHandle(hWnd)?.Text ?? "";
            // A 256-character buffer: longer titles come back cut to 255 characters.
            var sb = new StringBuilder(256);
            GetWindowText(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        public static string GetWindowClass(IntPtr hWnd)
        {
            var sb = new StringBuilder(256);
            GetClassName(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        public static bool SetCheckBoxState(int id, IntPtr dialog, bool check)
        {
            if (NoUser32)
            {
                // A control with that name but not a CheckBox counts as missing.
                var box = Item(dialog, id) as CheckBox;
                if (box != null)
                    box.Checked = check;
                return box != null;
            }
            IntPtr item = GetDlgItem(dialog, id);
            if (item == IntPtr.Zero)
                return false;
            // wParam 1 checks and 0 unchecks; the message result is not read, so true only means
            // the item was found.
            SendMessage(item, BM_SETCHECK, new IntPtr(check ? 1 : 0), IntPtr.Zero);
            return true;
        }

        public static bool SetControlText(int id, IntPtr dialog, string text)
        {
            if (NoUser32)
            {
                var item = Item(dialog, id);
                if (item != null)
                    item.Text = text;
                return item != null;
            }
            return SetDlgItemText(dialog, id, text);
        }

        public static bool SetComboBoxText(int id, IntPtr dialog, string text)
        {
            if (NoUser32)
            {
                // As CB_SELECTSTRING: the first item beginning with the text, else the selection stays.
                var combo = Item(dialog, id) as ComboBox;
                // A missing combo box gives index -1 and so false.
                int index = combo?.FindString(text) ?? -1;
                if (index >= 0)
                    combo.SelectedIndex = index;
                return index >= 0;
            }
            IntPtr item = GetDlgItem(dialog, id);
            if (item == IntPtr.Zero)
                return false;
            // wParam -1 searches the whole list from the top; CB_SELECTSTRING returns the selected
            // index, or -1 (CB_ERR) when no item matches.
            return SendMessage(item, CB_SELECTSTRING, new IntPtr(-1), text).ToInt64() >= 0;
        }
    }
}
