/*
 * Wraps a single Excel column, checked at construction. Single rows are read and written through
 * Cell wrappers, and the whole column can be read or written at once. Bulk reads take the range's
 * value as an array and flatten it. The bulk write builds a one-column matrix and assigns it in
 * one call.
 */
using System;
using System.Linq;

namespace EXCEL_API
{
    public class Column : Range
    {
        public Column(Microsoft.Office.Interop.Excel.Range range) :
            base(range)
        {
            if (!IsColumn)
            {
                throw new System.Exception("This range is not a column.");
            }
        }

        public int ColumnIx
        {
            get
            {
                return _range.Column;
            }
        }

        public new object GetValue(int rowIx)
        {
            // Row indexes are 1-based and relative to the column's first cell, so for a range
            // starting at C5, row 1 is C5.
            return (new Cell(_range.Cells[rowIx, 1])).GetValue();
        }

        public new T GetValue<T>(int rowIx)
        {
            return (new Cell(_range.Cells[rowIx, 1])).GetValue<T>();
        }

        public void SetValue(int rowIx, object value)
        {
            (new Cell(_range.Cells[rowIx, 1])).SetValue(value);
        }

        public string[] GetStringValues(bool nonNullOnly = false)
        {
            var values = ((Array)_range.get_Value());
            if (nonNullOnly)
            {
                // OfType keeps only string entries, dropping empty cells and numbers; Cast keeps
                // nulls but throws InvalidCastException on any non-string value.
                return values.OfType<string>().ToArray();
            }
            else
            {
                return values.Cast<string>().ToArray();
            }
        }

        public object[] GetValues(bool nonNullOnly = false)
        {
            var values = ((Array)_range.get_Value());

            object[] arr = null;
            if (nonNullOnly)
            {
                // OfType drops nulls, so empty cells vanish and positions no longer match rows.
                arr = values.OfType<object>().ToArray();
            }
            else
            {
                arr = values.Cast<object>().ToArray();
            }
            return arr;
        }

        public void SetValues(object[] values)
        {
            // RowCount comes from the base range, and a mismatched length throws before anything
            // is written.
            if (values.Length != RowCount)
            {
                throw new NotSupportedException("Input array values size must be equal to column row count.");
            }

            object[,] matrixForRange = new object[this.RowCount, 1];
            for (int arrayIndex = 0; arrayIndex < this.RowCount; arrayIndex++)
                matrixForRange[arrayIndex, 0] = values[arrayIndex];//Range.Value property expects its value to be a two-dim array of type object[row,col]

            _range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, _range,
                new[] { matrixForRange });
        }
    }
}
