// Stands in for Excel's automation interface (Workbook, Sheets): a workbook is an NPOI workbook,
// HSSF for .xls and XSSF for .xlsx.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        static int _newCount;
        internal readonly List<Worksheet> SheetList = new List<Worksheet>();
        readonly Dictionary<string, ICellStyle> _formats = new Dictionary<string, ICellStyle>();
        readonly string _newName;

        /// <summary>
        /// Wraps an NPOI workbook, e.g. one a host program keeps inside its own document; a
        /// hidden Application is made when none is given.
        /// </summary>
        public Workbook(IWorkbook book, Application application = null)
        {
            Book = book;
            Application = application ?? new Application();
            Application.Workbooks.List.Add(this);
            _newName = "Book" + ++_newCount;
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                SheetList.Add(new Worksheet(this, book.GetSheetAt(i)));
            }
        }

        public IWorkbook Book { get; private set; }
        public Application Application { get; }
        /// <summary>
        /// Null until the workbook is opened from or saved to a file.
        /// </summary>
        internal string FullName { get; set; }
        public string Name => FullName == null ? _newName : System.IO.Path.GetFileName(FullName);
        public string Path => FullName == null ? "" : System.IO.Path.GetDirectoryName(FullName);
        public bool Saved { get; set; } = true;
        public Sheets Sheets => new Sheets(this);
        public Sheets Worksheets => Sheets;
        public dynamic ActiveSheet => SheetList[Book.ActiveSheetIndex];

        /// <summary>
        /// A never saved workbook goes to the working folder under its name, in its own format.
        /// </summary>
        public void Save()
        {
            SaveAs(FullName ?? System.IO.Path.GetFullPath(Name), Type.Missing, null, null, null, null, XlSaveAsAccessMode.xlNoChange, null, null, null, null, null);
        }

        /// <summary>
        /// Writes the file in the given format (.xls for xlExcel8, .xlsx for xlOpenXMLWorkbook,
        /// else the workbook's own); an existing file is overwritten.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            bool xls = FileFormat is XlFileFormat f ? f == XlFileFormat.xlExcel8 : Book is HSSFWorkbook;
            if (xls != Book is HSSFWorkbook)
            {
                ConvertTo(xls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook());
            }
            var path = System.IO.Path.GetFullPath((string)Filename);
            using (var fs = File.Create(path))
            {
                Book.Write(fs, false);
            }
            FullName = path;
            Saved = true;
        }

        public void Close(object SaveChanges)
        {
            if (SaveChanges is bool save && save)
            {
                Save();
            }
            Application.Workbooks.List.Remove(this);
            Book.Close();
        }

        /// <summary>
        /// Moves sheets, values, formulas, number formats and column widths into a workbook of the
        /// other file format; the Worksheet objects handed out follow.
        /// </summary>
        void ConvertTo(IWorkbook to)
        {
            _formats.Clear();
            foreach (var ws in SheetList)
            {
                ISheet src = ws.Sheet, dst = to.CreateSheet(src.SheetName);
                int lastCol = 0;
                foreach (IRow row in src)
                {
                    var newRow = dst.CreateRow(row.RowNum);
                    foreach (ICell c in row)
                    {
                        var d = newRow.CreateCell(c.ColumnIndex);
                        var fmt = c.CellStyle.GetDataFormatString();
                        if (fmt != "General")
                        {
                            d.CellStyle = StyleFor(to, fmt);
                        }
                        switch (c.CellType)
                        {
                            case CellType.Numeric: d.SetCellValue(c.NumericCellValue); break;
                            case CellType.String: d.SetCellValue(c.StringCellValue); break;
                            case CellType.Boolean: d.SetCellValue(c.BooleanCellValue); break;
                            case CellType.Formula: d.SetCellFormula(c.CellFormula); break;
                        }
                    }
                    lastCol = Math.Max(lastCol, row.LastCellNum);
                }
                for (int c = 0; c < lastCol; c++)
                {
                    dst.SetColumnWidth(c, src.GetColumnWidth(c));
                }
                ws.Sheet = dst;
            }
            to.SetActiveSheet(Book.ActiveSheetIndex);
            Book = to;
        }

        /// <summary>
        /// One cell style per number format, shared by the cells that use it.
        /// </summary>
        internal ICellStyle StyleFor(IWorkbook book, string format)
        {
            if (!_formats.TryGetValue(format, out var style))
            {
                style = book.CreateCellStyle();
                style.DataFormat = book.CreateDataFormat().GetFormat(format);
                _formats.Add(format, style);
            }
            return style;
        }

        /// <summary>
        /// Excel's Worksheets.Add with every argument missing: a new sheet "SheetN" before the
        /// active one, which it then becomes.
        /// </summary>
        internal Worksheet AddSheet()
        {
            int n = SheetList.Count + 1;
            while (SheetList.Any(s => s.Name == "Sheet" + n))
            {
                n++;
            }
            int at = Book.ActiveSheetIndex;
            var sheet = new Worksheet(this, Book.CreateSheet("Sheet" + n));
            Book.SetSheetOrder(sheet.Name, at);
            SheetList.Insert(at, sheet);
            sheet.Activate();
            return sheet;
        }

        internal void RemoveSheet(Worksheet sheet)
        {
            Book.RemoveSheetAt(sheet.Index);
            SheetList.Remove(sheet);
            Book.SetActiveSheet(Math.Min(Book.ActiveSheetIndex, SheetList.Count - 1));
        }
    }

    /// <summary>
    /// A workbook's sheets, 1-based by index or by name.
    /// </summary>
    public class Sheets : IEnumerable
    {
        readonly Workbook _book;

        internal Sheets(Workbook book)
        {
            _book = book;
        }

        public int Count => _book.SheetList.Count;

        public dynamic this[object Index] => Index is string name ? _book.SheetList.First(s => s.Name == name) : _book.SheetList[Convert.ToInt32(Index) - 1];

        public dynamic Add(object Before, object After, object Count, object Type)
        {
            return _book.AddSheet();
        }

        public IEnumerator GetEnumerator()
        {
            return _book.SheetList.ToList().GetEnumerator();
        }
    }
}
