/*
 * Shows the Windows Forms folder browser owned by a window known only by its raw handle, such as
 * the one SldWorks.GetMainHWnd returns.
 */
using System;
using System.Windows.Forms;

namespace SystemEx.Dialogs
{
    /// <summary>
    /// Asks the user for a folder, owned by the window whose handle is given.
    /// </summary>
    public class FolderSelectDialog
    {
        public string InitialDirectory { get; set; }
        public string FileName { get; private set; }

        public bool ShowDialog(IntPtr ownerHwnd)
        {
            // A null InitialDirectory starts the browser from an empty path.
            using (var dlg = new FolderBrowserDialog { SelectedPath = InitialDirectory ?? "" })
            {
                if (dlg.ShowDialog(new Owner(ownerHwnd)) != DialogResult.OK)
                    return false;
                // FileName changes only on OK; a cancel keeps the last chosen folder.
                FileName = dlg.SelectedPath;
                return true;
            }
        }

        private class Owner : IWin32Window
        {
            public Owner(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
