using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace EXCEL_API
{
    /// <summary>
    /// Wraps one interop workbook; Dispose closes it without saving and releases the COM reference,
    /// after which every member fails because the field is null.
    /// </summary>
    public class Workbook : IDisposable
    {
        internal Microsoft.Office.Interop.Excel.Workbook _xlsWorkbook;
        internal Workbook(Microsoft.Office.Interop.Excel.Workbook xlsWorkbook)
        {
            _xlsWorkbook = xlsWorkbook;
        }
        public string FilePath
        {
            get
            {
                return _xlsWorkbook.Path;
            }
        }
        public int SheetCount
        {
            get
            {
                return _xlsWorkbook.Sheets.Count;
            }
        }

        // Deletes a sheet from the workbook with the given name.  Nothing is deleted
        // if the given name could not be located in the workbook.
        public void DeleteSheet(string name)
        {
            // Iterate through the sheets
            for (int s = _xlsWorkbook.Sheets.Count; s >= 1; s--)
            {
                // Delete the sheet when the name is located
                if (_xlsWorkbook.Sheets[s].Name == name)
                {
                    // Turn off the prompt when deleting a sheet
                    _xlsWorkbook.Application.DisplayAlerts = false;
                    // Sheets collection is 1-based; the loop runs from Count down so indices stay
                    // valid while scanning.
                    _xlsWorkbook.Sheets[s].Delete();
                    // Alerts are switched back on only if Delete returns normally; an exception
                    // here leaves them off for the whole application.
                    _xlsWorkbook.Application.DisplayAlerts = true;
                    return;
                }
            }
        }

        // Returns the sheet object based on sheet name.  Returns null if there is
        // not a worksheet with the given name.
        public Worksheet GetSheet(string name)
        {
            // Iterate backwards through all the sheets
            for (int s = _xlsWorkbook.Sheets.Count; s >= 1; s--)
            {
                // The cast yields null for a chart sheet, so a workbook holding one throws here
                // rather than skipping it.
                if ((_xlsWorkbook.Sheets[s] as Microsoft.Office.Interop.Excel.Worksheet).Name == name)
                {
                    return new Worksheet(_xlsWorkbook.Sheets[s]);
                }
            }
            return null;
        }

        // Returns the sheet object based on sheet index.  Returns null if there is
        // not a worksheet with the given index
        public Worksheet GetSheet(int ix)
        {
            int sheetCount;
            sheetCount = _xlsWorkbook.Sheets.Count;
            // Only the upper bound is checked; zero or a negative index goes straight to the
            // 1-based collection, which does not return null.
            if (ix > sheetCount)
                return null;

            return new Worksheet(_xlsWorkbook.Sheets[ix]);
        }

        // Returns true if the workbook contains a worksheet with the given name.
        public bool ContainsSheet(string name)
        {
            // Iterate backwards through all the sheets
            for (int s = _xlsWorkbook.Sheets.Count; s >= 1; s--)
            {
                // Return true when the name is located
                if (_xlsWorkbook.Sheets[s].Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        // Adds a new sheet to the workbook.
        public Worksheet AddSheet(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            object missing = System.Type.Missing;

            // With every argument missing, the application inserts the sheet before the active
            // one.
            Microsoft.Office.Interop.Excel.Worksheet sheet = _xlsWorkbook.Worksheets.Add(missing, missing, missing, missing) as Microsoft.Office.Interop.Excel.Worksheet;
            // Renaming can fail on a duplicate or invalid name, leaving an extra default-named
            // sheet already added.
            sheet.Name = name;
            return new Worksheet(sheet);
        }

        public Worksheet ActiveSheet
        {
            get
            {
                return new Worksheet(_xlsWorkbook.ActiveSheet);
            }
        }

        public Worksheet ActivateSheet(string sheetName)
        {
            // Get worksheet object.
            Microsoft.Office.Interop.Excel.Worksheet worksheet = null;

            // Iterating as Worksheet fails on a chart sheet in the collection, not just a
            // mismatch.
            foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in _xlsWorkbook.Sheets)
            {
                // Ordinal comparison; a null sheetName never matches and ends in the exception
                // below.
                if (sheet.Name.Equals(sheetName))
                {
                    worksheet = sheet; break;
                }
            }
            if (worksheet == null)
            {
                throw new Exception("Sheet '" + sheetName + "' does not exist in current workbook.");
            }
            // Turn on the workbook sheet.
            worksheet.Activate();

            return new Worksheet(worksheet);
        }

        /// <summary>
        /// Saves existing workbook.
        /// </summary>
        public void Save()
        {
            _xlsWorkbook.Save();
        }

        /// <summary>
        /// Save file with specific name & file format.
        /// </summary>
        /// <param name="filePath">Excel Workbook file path.</param>
        /// <param name="sf">Excel Workbook save format.</param>
        public void SaveAs(string filePath, SaveFormat sf = SaveFormat.Xlsx)
        {
            try
            {
                // Alerts are on during the save so overwrite prompts appear, then forced off
                // afterwards whatever their prior state.
                _xlsWorkbook.Application.DisplayAlerts = true;

                XlFileFormat fm;

                if (sf == SaveFormat.Xls)
                {
                    fm = XlFileFormat.xlExcel8;
                    // The extension is replaced to match the format, e.g. "out.xlsx" with Xls
                    // becomes "out.xls"; a path without an extension gains one.
                    filePath = Path.ChangeExtension(filePath, ".xls");
                }
                else
                {
                    fm = XlFileFormat.xlOpenXMLWorkbook;
                    filePath = Path.ChangeExtension(filePath, ".xlsx");
                }

                _xlsWorkbook.SaveAs(filePath, fm,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, XlSaveAsAccessMode.xlNoChange,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing);
            }
            finally
            {
                _xlsWorkbook.Application.DisplayAlerts = false;
            }
        }

        /// <summary>
        /// Dispose workbook.
        /// </summary>
        public void Dispose()
        {
            if (_xlsWorkbook != null)
            {
                // false discards unsaved changes.
                _xlsWorkbook.Close(false);
                // Releases only this wrapper's reference; Worksheet objects handed out hold their
                // own.
                if (Marshal.IsComObject(_xlsWorkbook))
                    Marshal.ReleaseComObject(_xlsWorkbook);
                _xlsWorkbook = null;
            }
        }

        public enum SaveFormat
        {
            Xls = 0,
            Xlsx = 1
        }
    }
}
