/*
 * Wraps one Excel interop worksheet and exposes cell, row, column and range access, sizing, row
 * deletion, clearing, fitting and picture insertion as thin calls on it. Indexes follow Excel's
 * one-based rows and columns. Each getter builds a new wrapper around the interop object it finds.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace EXCEL_API
{
    public class Worksheet
    {
        /// <summary>
        /// Internal so other wrappers in this assembly can reach the interop object, just as
        /// GetRange reads Range._range.
        /// </summary>
        internal Microsoft.Office.Interop.Excel.Worksheet _xlsWorksheet;
        public Worksheet(Microsoft.Office.Interop.Excel.Worksheet xlsWorksheet)
        {
            _xlsWorksheet = xlsWorksheet;
        }

        public void Activate()
        {
            _xlsWorksheet.Activate();
        }

        /// <summary>
        /// Each read builds a new Application wrapper around the worksheet's owning application.
        /// </summary>
        public Application Application => new Application(_xlsWorksheet.Application);

        /// <summary>
        /// Counts the rows of the used range rather than giving the last row index. When the used
        /// range starts below row 1 the two differ, which DeleteRows corrects for.
        /// </summary>
        public int RowCount => _xlsWorksheet.UsedRange.Rows.Count;
        public int RowCount2
        {
            get
            {
                // Searches backwards by rows from the first cell, so the match is the last
                // non-empty value in row order; unlike RowCount this skips formatted but empty
                // cells. On a sheet with no values Find returns null and zero is returned.
                Microsoft.Office.Interop.Excel.Range last = _xlsWorksheet.Cells.Find("*", System.Reflection.Missing.Value,
                           XlFindLookIn.xlValues, XlLookAt.xlWhole,
                           XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious,
                           false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                return last == null ? 0 : last.Row;
            }
        }

        /// <summary>
        /// Like RowCount, this is a count of used-range columns, not the index of the last one.
        /// </summary>
        public int ColumnCount => _xlsWorksheet.UsedRange.Columns.Count;
        public int ColumnCount2
        {
            get
            {
                // Same backwards search, ordered by columns, giving the rightmost column holding
                // any content. An empty sheet makes Find return null, so zero is returned.
                Microsoft.Office.Interop.Excel.Range last = _xlsWorksheet.Cells.Find("*", System.Reflection.Missing.Value,
                  System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                  XlSearchOrder.xlByColumns, XlSearchDirection.xlPrevious,
                  false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                return last == null ? 0 : last.Column;
            }
        }

        public string Name => _xlsWorksheet.Name;

        public Cell GetCell(int rowIx, int columnIx)
        {
            return new Cell(_xlsWorksheet.Cells[rowIx, columnIx]);
        }

        public Row GetRow(int rowIx)
        {
            return new Row(_xlsWorksheet.Rows[rowIx]);
        }

        public Column GetColumn(int columnIx)
        {
            return new Column(_xlsWorksheet.Columns[columnIx]);
        }

        public Range GetRange(int startRowIx, int startColIx, int endRowIx, int endColIx)
        {
            return new Range(_xlsWorksheet.Range[_xlsWorksheet.Cells[startRowIx, startColIx], _xlsWorksheet.Cells[endRowIx, endColIx]]);
        }

        /// <summary>
        /// A1 reference such as "B3".
        /// </summary>
        public Cell GetCell(string cellRef)
        {
            return new Cell(_xlsWorksheet.Range[cellRef]);
        }

        /// <summary>
        /// Assigns the string as the value. A reference covering several cells sets all of them.
        /// </summary>
        public void SetCellValue(string cellRef, string value)
        {
            _xlsWorksheet.Range[cellRef].Value = value;
        }

        /// <summary>
        /// The block from start's top-left to end's bottom-right corner.
        /// </summary>
        public Range GetRange(Range start, Range end)
        {
            return new Range(_xlsWorksheet.Range[start._range, end._range]);
        }

        public Range GetUsedRange()
        {
            return new Range(_xlsWorksheet.UsedRange);
        }


        /// <summary>
        /// Any failure is rethrown as a plain Exception that carries the original message after a
        /// fixed prefix.
        /// </summary>
        public void ClearCells()
        {
            try
            {
                _xlsWorksheet.Cells.Clear();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to clear worksheet cells. " + ex.Message);
            }
        }

        public void DeleteRow(int rowIx)
        {
            _xlsWorksheet.Rows[rowIx].Delete();
        }

        /// <summary>
        /// Row indexes are one-based and inclusive, so equal indexes delete a single row.
        /// </summary>
        public void DeleteRows(int startRowIx, int endRowIx)
        {
            if(endRowIx < startRowIx)
            {
                throw new Exception("Cannot delete rows where end index is lower than start index.");
            }

            // Rows past the last used row are treated as already empty, so nothing is deleted and no
            // error is raised.
            var lastUsedRow = _xlsWorksheet.UsedRange.Row + RowCount - 1;
            // With a used range of B3:D10, Row is 3 and RowCount is 8, so the last used row is 10.
            // A start of 12 then returns at once.
            if(startRowIx > lastUsedRow)
            {
                return;
            }

            // The end is clamped to the last used row, so deleting 5 to 20 on that sheet removes
            // rows 5:10 in one call on the row range text.
            var maxEndRow = endRowIx;
            if(endRowIx> lastUsedRow)
            {
                maxEndRow = lastUsedRow;
            }

            _xlsWorksheet.Rows[$"{startRowIx}:{maxEndRow}"].Delete();
        }

        /// <summary>
        /// Fits the whole sheet, not one cell. ExcelTemplate calls it with the defaults, so both
        /// rows and columns are refit.
        /// </summary>
        public void AutoFit(bool rows = true, bool columns = true)
        {
            if (rows)
            {
                _xlsWorksheet.Rows.AutoFit();
            }

            if (columns)
            {
                _xlsWorksheet.Columns.AutoFit();
            }
        }

        /// <summary>
        /// The booleans become MsoTriState values and the doubles are narrowed to float. compress
        /// is cast by numeric value, so PictureCompress must keep the same values as
        /// MsoPictureCompress.
        /// </summary>
        public void AddPicture(string path, bool linkToFile, bool saveWithDocument, double left, double top, double width, double height, PictureCompress compress)
        {
            _xlsWorksheet.Shapes.AddPicture2(
                path, 
                linkToFile ? Microsoft.Office.Core.MsoTriState.msoTrue : Microsoft.Office.Core.MsoTriState.msoFalse,
                saveWithDocument ? Microsoft.Office.Core.MsoTriState.msoTrue : Microsoft.Office.Core.MsoTriState.msoFalse,
                ((float)left), ((float)top), ((float)width), ((float)height),
                (Microsoft.Office.Core.MsoPictureCompress)compress);
        }

        /// <summary>
        /// Removes formatting from all columns and then all rows, leaving cell values in place.
        /// </summary>
        public void ClearFormats()
        {
            _xlsWorksheet.Columns.ClearFormats();
            _xlsWorksheet.Rows.ClearFormats();
        }
    }
}
