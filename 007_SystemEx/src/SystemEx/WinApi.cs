using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace SystemEx
{
    public class WindowInformation
    {
        public IntPtr Handle { get; set; }
    }

    /// <summary>
    /// Win32 window calls: finding windows and setting dialog controls by their IDs.
    /// </summary>
    public static class WinApi
    {
        public const int GWLP_HWNDPARENT = -8;
        private const int BM_SETCHECK = 0x00F1;
        private const int CB_SELECTSTRING = 0x014D;

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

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
        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern bool IsWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        public static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr newLong);

        public static IEnumerable<WindowInformation> GetAllChildWindows(IntPtr parent)
        {
            var windows = new List<WindowInformation>();
            EnumChildWindows(parent, (hWnd, lParam) =>
            {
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
            IntPtr found = IntPtr.Zero;
            EnumChildWindows(parent, (hWnd, lParam) =>
            {
                if (!predicate(hWnd))
                    return true;
                found = hWnd;
                return false;
            }, IntPtr.Zero);
            return found;
        }

        public static string GetWindowText(IntPtr hWnd)
        {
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
            IntPtr item = GetDlgItem(dialog, id);
            if (item == IntPtr.Zero)
                return false;
            SendMessage(item, BM_SETCHECK, new IntPtr(check ? 1 : 0), IntPtr.Zero);
            return true;
        }

        public static bool SetControlText(int id, IntPtr dialog, string text)
        {
            return SetDlgItemText(dialog, id, text);
        }

        public static bool SetComboBoxText(int id, IntPtr dialog, string text)
        {
            IntPtr item = GetDlgItem(dialog, id);
            if (item == IntPtr.Zero)
                return false;
            return SendMessage(item, CB_SELECTSTRING, new IntPtr(-1), text).ToInt64() >= 0;
        }
    }
}
