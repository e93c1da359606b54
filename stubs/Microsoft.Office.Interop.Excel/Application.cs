// Stands in for Excel's automation interface (Application, Workbooks): a managed Excel replacement that
// reads and writes .xls and .xlsx files through NPOI. Nothing is shown on screen.
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// One Excel instance and its open workbooks.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public Workbooks Workbooks { get; }

        /// <summary>
        /// 72 points to the inch.
        /// </summary>
        public double CentimetersToPoints(double Centimeters)
        {
            return Centimeters / 2.54 * 72;
        }

        /// <summary>
        /// Closes every open workbook without saving.
        /// </summary>
        public void Quit()
        {
            foreach (var wb in Workbooks.List.ToArray())
            {
                wb.Close(false);
            }
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> List = new List<Workbook>();
        readonly Application _app;

        internal Workbooks(Application app)
        {
            _app = app;
        }

        /// <summary>
        /// A new workbook with one sheet "Sheet1", as Excel makes it (callers pass Type.Missing).
        /// </summary>
        public Workbook Add(object Template)
        {
            var book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            return new Workbook(book, _app);
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            IWorkbook book;
            // Read whole into memory, so the file is not held open and can be saved over.
            using (var fs = File.OpenRead(Filename))
            {
                book = WorkbookFactory.Create(fs);
            }
            return new Workbook(book, _app) { FullName = Path.GetFullPath(Filename) };
        }
    }
}
