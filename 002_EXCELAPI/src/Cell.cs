/*
 * Wraps a single Excel cell, checked at construction, and reads its value by the runtime type
 * Excel hands back: double for numbers, DateTime for dates, string and bool. A value can be read
 * as a type tag, as a string, or as an exact requested type. Formulas can be read and written.
 */
using System;

namespace EXCEL_API
{
    public class Cell : Range
    {
        public Cell(Microsoft.Office.Interop.Excel.Range range) :
            base(range)
        {
            if (!IsCell)
            {
                throw new System.Exception("This range is not a cell.");
            }
        }

        public int RowIx
        {
            get
            {
                return _range.Row;
            }
        }

        public int ColumnIx
        {
            get
            {
                return _range.Column;
            }
        }

        public enum CellType_e
        {
            Number, // double
            Date, // DateTime
            String, // string
            Boolean, // bool
        }

        public CellType_e CellType
        {
            get
            {
                // Maps the runtime type of the boxed value to the enum, and any other type throws
                // NotSupportedException.
                Type vt = _range.get_Value().GetType();
                if (vt == typeof(string))
                {
                    return CellType_e.String;
                }
                else if (vt == typeof(bool))
                {
                    return CellType_e.Boolean;
                }
                else if (vt == typeof(double))
                {
                    return CellType_e.Number;
                }
                else if (vt == typeof(DateTime))
                {
                    return CellType_e.Date;
                }
                else
                {
                    throw new NotSupportedException("Unhandled type!");
                }
            }
        }

        public Type ValueType
        {
            get
            {
                return _range.get_Value().GetType();
            }
        }

        public string GetStringValue()
        {
            // An empty cell gives null, which becomes an empty string; other values use their own
            // ToString, so a stored 3 becomes "3".
            return _range.get_Value()?.ToString() ?? "";
        }

        public string GetFormula()
        {
            return _range.Formula;
        }

        public void SetFormula(string formula)
        {
            _range.Formula = formula;
        }

        /// <summary>
        /// The type must match exactly, with no conversion. A numeric cell holding 5 reads with
        /// GetValue&lt;double&gt;(), but GetValue&lt;int&gt;() throws. An empty cell returns
        /// default(T), such as 0 or null.
        /// </summary>
        public T GetValue<T>()
        {
            if (_range.get_Value() == null)
            {
                return default(T);
            }

            if (_range.get_Value().GetType() != typeof(T))
            {
                throw new NotSupportedException(
                    String.Format("Cannot retrieve value! Underlying cell type does not match requested one! {0} != {1}",
                                  _range.get_Value().GetType(),
                                  typeof(T))
                    );
            }

            return (T)_range.get_Value();
        }
    }
}
