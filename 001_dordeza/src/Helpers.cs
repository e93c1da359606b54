/*
 * Provides static utilities that strip characters Windows rejects in file names or paths, locate
 * the per-user data folder from assembly attributes, delete a directory tree, and attach a WPF
 * window to a native parent window.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;

namespace dordeza
{
    public static class Helpers
    {
        /// <summary>
        /// Removes every occurrence of each invalid file-name character, separators included, so
        /// "a/b?c" becomes "abc".
        /// </summary>
        public static string RemoveIlegalFileNameChars(string str)
        {
            // Remove any Char that aren't valid e.g. < \ / | ? '; 
            char[] invalidFileChars = Path.GetInvalidFileNameChars();

            foreach (char x in invalidFileChars)
            {
                str = str.Replace(x.ToString(), string.Empty);
            }

            return str;
        }

        public static string RemoveIlegalPathChars(string str)
        {
            // Remove any Char that aren't valid e.g. < \ / | ? '; 
            char[] invalidPathChars = Path.GetInvalidPathChars().ToList().ToArray();

            foreach (char x in invalidPathChars)
            {
                str = str.Replace(x.ToString(), string.Empty);
            }

            return str;
        }

        public static string GetDordeZaApplicationDataDirectory()
        {
            // Assumption is that each user must have access to the caddy config to use the addin
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Indexing [0] throws when the assembly lacks the attribute, so both attributes are
            // required.
            string companyName = (Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyShortAttribute), false)[0] as AssemblyCompanyShortAttribute).Value;
            string productName = (Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0] as AssemblyProductAttribute).Product;

            return Path.Combine(appDataDir, companyName, productName);
        }

        /// <summary>
        /// Returns true when the directory was absent or was removed with all its contents, and
        /// false on any exception.
        /// </summary>
        public static bool CleanUpDirectory(string dirPath)
        {
            DirectoryInfo di;

            try
            {
                di = new DirectoryInfo(dirPath);
                if (di.Exists)
                {
                    di.Delete(true);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                di = null;
            }
            return true;
        }

        public static IntPtr GetWpfWindowHandle(Window wpfWnd)
        {
            WindowInteropHelper wpfWndHelper = new WindowInteropHelper(wpfWnd);
            // The handle is zero until the native window has been created, for example before the
            // window is shown.
            return wpfWndHelper.Handle;
        }

        public static void SetWpfParentWindowHandle(Window wpfWnd, IntPtr parentHandle)
        {
            // Sets the owner through GWLP_HWNDPARENT, which ties the WPF window to the given
            // native window.
            SystemEx.WinApi.SetWindowLongPtr(GetWpfWindowHandle(wpfWnd), SystemEx.WinApi.GWLP_HWNDPARENT, parentHandle);
        }
    }
}
