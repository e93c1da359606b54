/*
 * Narrows a range to one row spanning more than one column, adding access to cell values by
 * 1-based column index and bulk reads and writes as flat arrays.
 */
using System;
using System.Linq;

namespace EXCEL_API
{
    public class Row : Range
    {
        public Row(Microsoft.Office.Interop.Excel.Range range) : base(range)
        {
            // A 1x1 range fails this check, so a single cell cannot become a Row.
            if (IsRow == false)
                throw new Exception("This range is not a row.");
        }

        public int RowIx
        {
            get
            {
                // Excel's 1-based sheet row number of the range's first row.
                return _range.Row;
            }
        }

        public string[] GetStringValues(bool nonNullOnly = false)
        {
            var values = _range.Value as Array;

            string[] vals = null;
            // OfType keeps only strings, dropping empty cells and numbers; Cast keeps nulls but
            // throws on any non-string value. Example: "a", empty, 5 gives ["a"] or throws.
            if (nonNullOnly)
            {
                vals = values.OfType<string>().ToArray();
            }
            else
            {
                vals = values.Cast<string>().ToArray();
            }

            return vals;
        }

        public object[] GetValues(bool nonNullOnly = false)
        {
            var values = _range.Value as Array;

            object[] vals = null;
            // OfType<object> drops only empty cells; a single-row array enumerates left to right.
            if (nonNullOnly)
            {
                vals = values.OfType<object>().ToArray();
            }
            else
            {
                vals = values.Cast<object>().ToArray();
            }

            return vals;
        }

        public object GetValue(int columnIx)
        {
            return new Cell(_range.Cells[1,columnIx]).GetValue();
        }

        public T GetValue<T>(int columnIx)
        {
            return new Cell(_range.Cells[1, columnIx]).GetValue<T>();
        }

        public void SetValues(object[] values)
        {
            if (values.Length != ColumnCount)
                throw new NotSupportedException("Input array values size must be equal to row column count.");

            // Excel spreads a one-dimensional array across the row's columns.
            _range.Value = values;
        }

        public void SetValue(int columnIx, object value)
        {
            new Cell(_range.Cells[1, columnIx]).SetValue(value);
        }

    }
}
