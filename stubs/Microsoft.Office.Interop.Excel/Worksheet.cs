// Stands in for Excel's automation interface (Worksheet, Shapes, Shape): a worksheet is an NPOI sheet.
using System;
using System.IO;
using Microsoft.Office.Core;
using NPOI.HSSF.UserModel;
using NPOI.SS;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        public Worksheet(Workbook parent, ISheet sheet)
        {
            Parent = parent;
            Sheet = sheet;
        }

        public Workbook Parent { get; }
        /// <summary>
        /// Replaced when the workbook is saved in the other file format.
        /// </summary>
        public ISheet Sheet { get; internal set; }
        internal int Index => Parent.Book.GetSheetIndex(Sheet);
        internal SpreadsheetVersion Version => Parent.Book is HSSFWorkbook ? SpreadsheetVersion.EXCEL97 : SpreadsheetVersion.EXCEL2007;

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Parent.Book.SetSheetName(Index, value); }
        }

        public Application Application => Parent.Application;

        public void Activate()
        {
            Parent.Book.SetActiveSheet(Index);
        }

        public void Delete()
        {
            Parent.RemoveSheet(this);
        }

        public Range Cells => new SheetRange(this, 1, 1, Version.MaxRows, Version.MaxColumns);
        public Range Rows => Cells.Rows;
        public Range Columns => Cells.Columns;

        /// <summary>
        /// From the first to the last row and column holding a cell; A1 on an empty sheet.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                foreach (IRow row in Sheet)
                {
                    if (row.LastCellNum <= 0)
                    {
                        continue;
                    }
                    r1 = Math.Min(r1, row.RowNum + 1);
                    r2 = Math.Max(r2, row.RowNum + 1);
                    c1 = Math.Min(c1, row.FirstCellNum + 1);
                    c2 = Math.Max(c2, row.LastCellNum);
                }
                return r2 == 0 ? new SheetRange(this, 1, 1, 1, 1) : new SheetRange(this, r1, c1, r2, c2);
            }
        }

        /// <summary>
        /// Range["B3"], Range["A1:C4"], Range[cell1, cell2].
        /// </summary>
        public RangeIndexer Range => new RangeIndexer(((SheetRange)Cells).Span);

        public Shapes Shapes => new Shapes(this);
    }

    public class Shapes
    {
        readonly Worksheet _sheet;

        internal Shapes(Worksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// Embeds the picture, anchored over the cells that the box in points covers.
        /// </summary>
        public Shape AddPicture2(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height, MsoPictureCompress Compress)
        {
            var book = _sheet.Parent.Book;
            var sheet = _sheet.Sheet;
            var type = Path.GetExtension(Filename).ToLowerInvariant() == ".png" ? PictureType.PNG : PictureType.JPEG;
            int ix = book.AddPicture(File.ReadAllBytes(Filename), type);
            Func<int, double> colPts = c => sheet.GetColumnWidthInPixels(c) * 0.75;
            Func<int, double> rowPts = r => sheet.GetRow(r)?.HeightInPoints ?? sheet.DefaultRowHeightInPoints;
            var anchor = book.GetCreationHelper().CreateClientAnchor();
            anchor.Col1 = At(Left, colPts);
            anchor.Row1 = At(Top, rowPts);
            anchor.Col2 = At(Left + Width, colPts);
            anchor.Row2 = At(Top + Height, rowPts);
            (sheet.DrawingPatriarch ?? sheet.CreateDrawingPatriarch()).CreatePicture(anchor, ix);
            return new Shape();
        }

        /// <summary>
        /// The 0-based column or row in which a distance in points from the sheet's edge falls.
        /// </summary>
        static int At(double points, Func<int, double> size)
        {
            int i = 0;
            for (double end = size(0); end <= points; end += size(++i))
            {
            }
            return i;
        }
    }

    public class Shape
    {
    }
}
