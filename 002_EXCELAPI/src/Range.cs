/*
 * Wraps an Excel interop range so callers can read its size and position, classify its shape,
 * navigate to sub-ranges and offsets, and read or write values and formats. Every member forwards
 * to the COM range in _range, which the derived Row, Column and Cell wrappers reuse through the
 * same field. Navigation methods return new wrappers and leave this one unchanged.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace EXCEL_API
{
    public class Range
    {
        /// <summary>
        /// Internal so derived wrappers, and the other range passed to GetRange, can reach the
        /// underlying COM object.
        /// </summary>
        internal Microsoft.Office.Interop.Excel.Range _range;

        public Range(Microsoft.Office.Interop.Excel.Range range)
        {
            _range = range;
        }

        public Worksheet Worksheet
        {
            // Builds a fresh wrapper on each access, so two reads give distinct objects over the
            // same sheet.
            get { return new Worksheet(_range.Worksheet); }
        }

        public int RowCount
        {
            get
            {
                return _range.Rows.Count;
            }
        }

        public int ColumnCount
        {
            get
            {
                return _range.Columns.Count;
            }
        }

        public double Left
        {
            get
            {
                return _range.Left;
            }
        }

        public double Top
        {
            get
            {
                return _range.Top;
            }
        }

        /// <summary>
        /// When both counts are at least one, exactly one of IsCell, IsArea, IsRow and IsColumn is
        /// true; a 1x1 range counts as a cell, never as a row or column.
        /// </summary>
        public bool IsCell
        {
            get 
            { 
                return _range.Rows.Count == 1 && _range.Columns.Count == 1; 
            }
        }

        public bool IsArea
        {
            get
            {
                return _range.Rows.Count > 1 && _range.Columns.Count > 1;
            }
        }

        public bool IsRow
        {
            get
            {
                return _range.Rows.Count == 1 && _range.Columns.Count > 1;
            }
        }

        public bool IsColumn
        {
            get
            {
                return _range.Rows.Count > 1 && _range.Columns.Count == 1;
            }
        }

        public string NumberFormat
        {
            get
            {
                return _range.Cells.NumberFormat.ToString();
            }
            set
            {
                _range.Cells.NumberFormat = value;
            }
        }

        /// <summary>
        /// Explicitly cast this object to its derived type.
        /// </summary>
        /// <typeparam name="T">The derived type.</typeparam>
        /// <returns>This object casted to its derived type.</returns>
        /// <exception cref="Exception">Thrown when T is not one of the derived types</exception>
        public T As<T>() where T : Range
        {
            // Compares exact types, so asking for Range itself falls through to the exception.
            if(typeof(T) == typeof(Row))
            {
                return new Row(_range) as T;
            }
            else if(typeof(T) == typeof(Column))
            {
                return new Column(_range) as T;
            }
            else if(typeof(T) == typeof(Cell))
            {
                return new Cell(_range) as T;
            }
            else
            {
                throw new Exception("Can only cast to derived Range classes (Row, Column, Cell)");
            }
        }

        public Range GetRange(Range start, Range end)
        {
            return new Range(_range.Range[start._range, end._range]);
        }

        public Row GetRow(int rowIx)
        {
            // The index is 1-based and relative to this range, so GetRow(1) is its first row.
            return new Row(_range.Rows[rowIx]);
        }

        public Column GetColumn(int columnIx)
        {
            return new Column(_range.Columns[columnIx]);
        }

        public Range GetOffset(int offx, int offy)
        {
            // Excel's Offset takes the row offset first, so offx moves down rows and offy across
            // columns; (1, 0) gives the range one row below.
            return new Range(_range.Offset[offx, offy]);
        }

        public void SetValue(object value)
        {
            _range.Value = value;
        }

        public object GetValue()
        {
            return _range.Value;
        }


        public void SetValues(object[,] values)
        {
            // Example: a 3-row by 2-column range needs values sized [3, 2]; any other shape throws
            // before anything is written.
            if(values.GetLength(0) != RowCount || values.GetLength(1) != ColumnCount)
                throw new NotSupportedException("Input array values size must be equal to row count and column count.");


            _range.Value = values;
        }

        public object[,] GetValues()
        {
            return _range.Value;
        }

        /// <summary>
        /// Search for value and return the first occurance.
        /// </summary>
        public Cell FindFirst(object value)
        {
            // Only the direction is set; Excel fills the missing arguments from its previous Find
            // settings and returns null when nothing matches.
            var first = _range.Find(value, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSearchDirection.xlNext, Type.Missing, Type.Missing, Type.Missing);

            if (first == null)
                return null;
            else
                return new Cell(first);
        }

        public void AutoFit()
        {
            _range.AutoFit();
        }

        public void AddPicture(string path, bool linkToFile, bool saveWithDocument, double width, double height, PictureCompress compress)
        {
            // Anchors the picture at this range's top-left corner, in points.
            Worksheet.AddPicture(path, linkToFile, saveWithDocument, _range.Left, _range.Top, width, height, compress);
        }


    }
}
