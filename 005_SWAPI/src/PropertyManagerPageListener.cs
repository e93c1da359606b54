/*
 * Hooks the window procedure of the visible PropertyManager page dialog under the given main
 * window and of each of its child windows, so key presses anywhere in the page reach the page's
 * handler. The public constructor finds the dialog, subclasses it, then builds one child listener
 * per child window, all sharing the same page object. WndProc passes each key message on first,
 * then reports it to OnKeyDown or OnKeyUp.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows.Forms;
using SystemEx;

namespace SW_API
{
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public class PropertyManagerPageListener : NativeWindow
	{
		private const Int32 WM_COMMAND = 0x111;
		private const Int32 WM_DESTROY = 0x2;

		private const Int32 IDOK = 4900;
		private const Int32 IDCANCEL = 4903;
		private const Int32 WM_KEYUP = 257;
		private const Int32 WM_KEYDOWN = 256;

		/// <summary>
		/// Holds the child listeners so they stay referenced for as long as this listener is.
		/// </summary>
		private readonly List<PropertyManagerPageListener> _dialogChildren = new List<PropertyManagerPageListener>();
		private readonly PropertyManagerPage _pmp;
		private WindowInformation _wi;

		private PropertyManagerPageListener(PropertyManagerPageListener editor, WindowInformation wi)
		{
			_wi = wi;
			_pmp = editor._pmp;

			AssignHandle(wi.Handle);
		}

		public PropertyManagerPageListener(PropertyManagerPage pmp, IntPtr mainWndHandle)
		{
			_pmp = pmp;
			IntPtr pmpHandle = GetPMPHandle(mainWndHandle);
			AssignHandle(pmpHandle);

			IEnumerable<WindowInformation> childWindows = WinApi.GetAllChildWindows(pmpHandle);
			foreach (WindowInformation wi in childWindows) _dialogChildren.Add(new PropertyManagerPageListener(this, wi));
		}

		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_KEYUP || m.Msg == WM_KEYDOWN)
			{
				base.WndProc(ref m);
				// Merges the held modifiers into the key code, so A pressed with Control held
				// gives A | Control; if the key code equals the modifier state, it is used alone.
				Keys key = (Keys)(int)m.WParam != Control.ModifierKeys
					? (Keys)(int)m.WParam | Control.ModifierKeys
					: (Keys)(int)m.WParam;
				if (m.Msg == WM_KEYDOWN)
					_pmp._pmpHandler.OnKeyDown(key);
				else
					_pmp._pmpHandler.OnKeyUp(key);
				return;
			}

			switch (m.Msg)
			{
				case WM_DESTROY:
					return;
				case WM_COMMAND://command
					// Only the low 32 bits of wParam are compared against the button ids.
					switch (m.WParam.ToInt64() & 0xFFFFFFFF)
					{
						case IDOK:
							base.WndProc(ref m);
							return;

						case IDCANCEL:
							base.WndProc(ref m);
							return;
					}

					break;
			}

			base.WndProc(ref m);
		}

		public IntPtr GetPMPHandle(IntPtr mainWndHandle)
		{
			IntPtr hWnd = WinApi.FindWindow(mainWndHandle,
				ptr =>
					WinApi.GetWindowText(ptr) == "dvePage ScrollView"
					&& WinApi.IsWindowVisible(ptr));
			if (WinApi.IsWindow(hWnd))
			{
				// Inside that view, takes the visible window of the standard Win32 dialog class;
				// IntPtr.Zero is returned if either search fails.
				IntPtr dialog = WinApi.FindWindow(hWnd,
					ptr =>
						WinApi.GetWindowClass(ptr) == "#32770"
						&& WinApi.IsWindowVisible(ptr));
				if (WinApi.IsWindow(dialog))
					return dialog;
			}

			return IntPtr.Zero;
		}
	}
}
