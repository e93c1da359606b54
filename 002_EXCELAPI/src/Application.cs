/*
 * Wraps an Excel application object. The public constructor checks that Excel can be found, starts
 * a fresh instance and sets its visibility. That instance then adds or opens workbooks, and each
 * one comes back wrapped in a Workbook. The wrapper owns whichever instance it holds, from either
 * constructor: Dispose turns off alerts, quits Excel and releases the COM reference. After that,
 * members that use the instance fail because the field is null.
 */
using System;

namespace EXCEL_API
{
    public class Application : IDisposable
    {
        /// <summary>
        /// Set by either constructor and cleared by Dispose, so a null value marks the wrapper as
        /// disposed.
        /// </summary>
        internal Microsoft.Office.Interop.Excel.Application _xlsApp;
        static bool manualClosed = false;

        /// <summary>
        /// Wraps an Excel instance obtained elsewhere, and Dispose will still quit it.
        /// </summary>
        internal Application(Microsoft.Office.Interop.Excel.Application xlsApp)
        {
            _xlsApp = xlsApp;
        }

        public Application(bool visible = false)
        {
            // Checked first so a missing Excel fails with a clear message rather than a COM
            // activation error.
            if (!IsExcelInstalled)
            {
                throw new System.Exception("Excel is not installed on this computer!");
            }

            // COM activation does not exist under Mono: there the Excel replacement, a managed
            // class, is made directly.
            if (Type.GetType("Mono.Runtime") != null)
            {
                _xlsApp = new Microsoft.Office.Interop.Excel.Application();
            }
            else
            {
                // Use CreateInstance instead of new Microsoft.Office.Interop.Excel.Application() so
                // COM interface is not cached and will always create new Excel instance on first use
                _xlsApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            }
            // A newly started automated instance is hidden by default, so the requested setting is
            // applied right after creation.
            Visible = visible;
        }

        public static bool IsExcelInstalled
        {
            get
            {
                // Under Mono the ProgID lookup throws; the Excel replacement comes with this library.
                if (Type.GetType("Mono.Runtime") != null)
                    return true;
                // A null type from the ProgID lookup means Excel is not registered on this
                // machine.
                return (Type.GetTypeFromProgID("Excel.Application") != null);
            }
        }

        static void ManualWorkbookBeforeClose(Microsoft.Office.Interop.Excel.Workbook wb, ref bool cancel)
        {
            if (!wb.Saved)
            {
                switch (System.Windows.Forms.MessageBox.Show("Do you want to save the changes you made to " + wb.Name + "?", "Microsoft Excel", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly))
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        wb.Save();
                        break;
                    case System.Windows.Forms.DialogResult.Cancel:
                        cancel = true;
                        break;
                    case System.Windows.Forms.DialogResult.No:
                        wb.Saved = true;
                        break;
                }
            }
            manualClosed = !cancel;
        }

        public bool Visible
        {
            get
            {
                return _xlsApp.Visible;
            }
            set
            {
                _xlsApp.Visible = value;
            }
        }

        public Workbook NewWorkbook()
        {
            // Type.Missing leaves out the template argument, so Excel adds a default blank
            // workbook.
            return new Workbook(_xlsApp.Workbooks.Add(Type.Missing));
        }

        public Workbook OpenWorkbook(string filePath)
        {
            // Passing Type.Missing for every optional argument keeps Excel's defaults for format,
            // passwords, read-only mode and the rest.
            Microsoft.Office.Interop.Excel.Workbook wb = _xlsApp.Workbooks.Open(filePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            if (wb == null)
            {
                throw new System.Exception("Could not open workbook: " + filePath);
            }
            return new Workbook(wb);
        }

        public double CentimetersToPoints(double cms)
        {
            return _xlsApp.CentimetersToPoints(cms);
        }

        /// <summary>
        /// Points are 1/72 inch and pixels 1/96 inch, so the factor is 72/96; for example, 96
        /// pixels give 72 points.
        /// </summary>
        public double PixelsToPoints(double pxs)
        {
            // avoids referencing Sytem.Drawing just to get DPI. There is no need to be dynamic. 96dpi it is!
            return (double)pxs * 0.75f;
        }

        public void Dispose()
        {
            if (_xlsApp != null)
            {
                // Alerts are turned off first so Quit does not stop to ask about unsaved
                // workbooks, and their changes are dropped.
                _xlsApp.DisplayAlerts = false;
                _xlsApp.Quit();
                // Under Mono the object is a managed class rather than a COM wrapper, so it is
                // released only when it is a COM object.
                if (System.Runtime.InteropServices.Marshal.IsComObject(_xlsApp))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_xlsApp);
                // Clearing the field makes a second Dispose call do nothing.
                _xlsApp = null;
            }
        }
    }
}
