// Stands in for Excel's automation interface (Range): a block of cells of an NPOI sheet, read and
// written in place.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// An interface, as in Excel's automation library, since a class cannot hold a member named
    /// after itself (Range.Range[a, b]).
    /// </summary>
    public interface Range
    {
        int Row { get; }
        int Column { get; }
        int Count { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range Cells { get; }
        Range this[object RowIndex, object ColumnIndex = null] { get; }
        RangeIndexer Range { get; }
        RangeIndexer Offset { get; }
        Worksheet Worksheet { get; }
        dynamic Value { get; set; }
        dynamic get_Value(object RangeValueDataType = null);
        dynamic Formula { get; set; }
        dynamic NumberFormat { get; set; }
        double Left { get; }
        double Top { get; }
        Range Find(object What, object After, object LookIn, object LookAt, object SearchOrder, XlSearchDirection SearchDirection, object MatchCase, object MatchByte, object SearchFormat);
        void AutoFit();
        void Delete();
        void Clear();
        void ClearFormats();
    }

    /// <summary>
    /// Excel's indexed properties (Range[a, b], Offset[r, c]) are reached in C# through an indexer.
    /// </summary>
    public class RangeIndexer
    {
        readonly Func<object, object, Range> _get;

        internal RangeIndexer(Func<object, object, Range> get)
        {
            _get = get;
        }

        public Range this[object a, object b = null] => _get(a, b);
    }

    /// <summary>
    /// What a one-argument index picks: a row, a column or (with two) a cell.
    /// </summary>
    internal enum RangeKind
    {
        Cells,
        Rows,
        Columns
    }

    /// <summary>
    /// Rows and columns are 1-based and inclusive, as in Excel. Values read back: empty = null,
    /// numbers = double (DateTime where the cell has a date format), text = string, bool; more
    /// than one cell = a 1-based object[rows, columns].
    /// </summary>
    public class SheetRange : Range
    {
        readonly Worksheet _sheet;
        readonly int _r1, _c1, _r2, _c2;
        readonly RangeKind _kind;

        internal SheetRange(Worksheet sheet, int r1, int c1, int r2, int c2, RangeKind kind = RangeKind.Cells)
        {
            _sheet = sheet;
            _r1 = r1;
            _c1 = c1;
            _r2 = r2;
            _c2 = c2;
            _kind = kind;
        }

        public int Row => _r1;
        public int Column => _c1;
        public int Count => _kind == RangeKind.Rows ? _r2 - _r1 + 1 : _kind == RangeKind.Columns ? _c2 - _c1 + 1 : (_r2 - _r1 + 1) * (_c2 - _c1 + 1);
        public Range Rows => new SheetRange(_sheet, _r1, _c1, _r2, _c2, RangeKind.Rows);
        public Range Columns => new SheetRange(_sheet, _r1, _c1, _r2, _c2, RangeKind.Columns);
        public Range Cells => new SheetRange(_sheet, _r1, _c1, _r2, _c2);
        public Worksheet Worksheet => _sheet;

        /// <summary>
        /// Relative to this range: Rows[i] or Rows["a:b"], Columns[i], Cells[r, c].
        /// </summary>
        public Range this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (_kind == RangeKind.Rows && ColumnIndex == null)
                {
                    var ab = RowIndex.ToString().Split(':');
                    return new SheetRange(_sheet, _r1 + int.Parse(ab[0]) - 1, _c1, _r1 + int.Parse(ab[ab.Length - 1]) - 1, _c2);
                }
                if (_kind == RangeKind.Columns && ColumnIndex == null)
                {
                    int c = _c1 + Convert.ToInt32(RowIndex) - 1;
                    return new SheetRange(_sheet, _r1, c, _r2, c);
                }
                int r = _r1 + Convert.ToInt32(RowIndex) - 1, col = _c1 + Convert.ToInt32(ColumnIndex) - 1;
                return new SheetRange(_sheet, r, col, r, col);
            }
        }

        /// <summary>
        /// Range["B3"] or Range["A1:C4"] relative to this range; two ranges give the block spanning both.
        /// </summary>
        public RangeIndexer Range => new RangeIndexer(Span);

        public RangeIndexer Offset => new RangeIndexer((r, c) => new SheetRange(_sheet, _r1 + Convert.ToInt32(r), _c1 + Convert.ToInt32(c), _r2 + Convert.ToInt32(r), _c2 + Convert.ToInt32(c)));

        internal Range Span(object a, object b)
        {
            var x = a as SheetRange ?? Address((string)a);
            var y = b as SheetRange ?? (b is string s ? Address(s) : x);
            return new SheetRange(_sheet, Math.Min(x._r1, y._r1), Math.Min(x._c1, y._c1), Math.Max(x._r2, y._r2), Math.Max(x._c2, y._c2));
        }

        SheetRange Address(string address)
        {
            var a = CellRangeAddress.ValueOf(address);
            return new SheetRange(_sheet, _r1 + a.FirstRow, _c1 + a.FirstColumn, _r1 + a.LastRow, _c1 + a.LastColumn);
        }

        public dynamic Value
        {
            get
            {
                if (_r1 == _r2 && _c1 == _c2)
                {
                    return Read(_sheet.Sheet.GetRow(_r1 - 1)?.GetCell(_c1 - 1));
                }
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { _r2 - _r1 + 1, _c2 - _c1 + 1 }, new[] { 1, 1 });
                foreach (var cell in Existing())
                {
                    values[cell.RowIndex + 2 - _r1, cell.ColumnIndex + 2 - _c1] = Read(cell);
                }
                return values;
            }
            set
            {
                // A 2-D array (any lower bounds) fills the block, a 1-D array each row, anything
                // else every cell.
                object v = value;
                var a = v as Array;
                for (int r = _r1; r <= _r2; r++)
                {
                    for (int c = _c1; c <= _c2; c++)
                    {
                        if (a == null)
                        {
                            Write(r, c, v);
                        }
                        else if (a.Rank == 2 && r - _r1 < a.GetLength(0) && c - _c1 < a.GetLength(1))
                        {
                            Write(r, c, a.GetValue(a.GetLowerBound(0) + r - _r1, a.GetLowerBound(1) + c - _c1));
                        }
                        else if (a.Rank == 1 && c - _c1 < a.Length)
                        {
                            Write(r, c, a.GetValue(a.GetLowerBound(0) + c - _c1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Excel's Value takes an optional argument, so C# callers read it as get_Value().
        /// </summary>
        public dynamic get_Value(object RangeValueDataType = null)
        {
            return Value;
        }

        /// <summary>
        /// The first cell's formula with its "=", else its value.
        /// </summary>
        public dynamic Formula
        {
            get
            {
                var cell = _sheet.Sheet.GetRow(_r1 - 1)?.GetCell(_c1 - 1);
                return cell?.CellType == CellType.Formula ? "=" + cell.CellFormula : Convert.ToString(Read(cell));
            }
            set
            {
                string f = value;
                if (!f.StartsWith("="))
                {
                    Value = f;
                    return;
                }
                for (int r = _r1; r <= _r2; r++)
                {
                    for (int c = _c1; c <= _c2; c++)
                    {
                        Cell(r, c).SetCellFormula(f.Substring(1));
                    }
                }
            }
        }

        /// <summary>
        /// The first cell's number format; set on every cell of the range.
        /// </summary>
        public dynamic NumberFormat
        {
            get
            {
                return _sheet.Sheet.GetRow(_r1 - 1)?.GetCell(_c1 - 1)?.CellStyle.GetDataFormatString() ?? "General";
            }
            set
            {
                var style = _sheet.Parent.StyleFor(_sheet.Parent.Book, (string)value);
                for (int r = _r1; r <= _r2; r++)
                {
                    for (int c = _c1; c <= _c2; c++)
                    {
                        Cell(r, c).CellStyle = style;
                    }
                }
            }
        }

        /// <summary>
        /// Distance in points from the sheet's left edge.
        /// </summary>
        public double Left
        {
            get
            {
                double points = 0;
                for (int c = 0; c < _c1 - 1; c++)
                {
                    points += _sheet.Sheet.GetColumnWidthInPixels(c) * 0.75;
                }
                return points;
            }
        }

        public double Top
        {
            get
            {
                double points = 0;
                for (int r = 0; r < _r1 - 1; r++)
                {
                    points += _sheet.Sheet.GetRow(r)?.HeightInPoints ?? _sheet.Sheet.DefaultRowHeightInPoints;
                }
                return points;
            }
        }

        /// <summary>
        /// Excel's search: '*' and '?' are wildcards, the text matches in part unless LookAt is
        /// xlWhole, case is ignored unless MatchCase; the search starts after After (else after
        /// the range's first cell) and wraps round, so that cell comes last.
        /// </summary>
        public Range Find(object What, object After, object LookIn, object LookAt, object SearchOrder, XlSearchDirection SearchDirection, object MatchCase, object MatchByte, object SearchFormat)
        {
            bool byColumns = SearchOrder is XlSearchOrder o && o == XlSearchOrder.xlByColumns;
            var pattern = Regex.Escape(Convert.ToString(What)).Replace(@"\*", ".*").Replace(@"\?", ".");
            if (LookAt is XlLookAt l && l == XlLookAt.xlWhole)
            {
                pattern = "^" + pattern + "$";
            }
            var regex = new Regex(pattern, MatchCase is bool m && m ? RegexOptions.None : RegexOptions.IgnoreCase);
            Func<int, int, long> key = (r, c) => byColumns ? ((long)c << 32) + r : ((long)r << 32) + c;
            var hits = Existing().Where(cell => Read(cell) is object v && regex.IsMatch(Convert.ToString(v)))
                .OrderBy(cell => key(cell.RowIndex, cell.ColumnIndex)).ToList();
            var after = After as SheetRange ?? this;
            long start = key(after._r1 - 1, after._c1 - 1);
            var hit = SearchDirection == XlSearchDirection.xlPrevious
                ? hits.LastOrDefault(cell => key(cell.RowIndex, cell.ColumnIndex) < start) ?? hits.LastOrDefault()
                : hits.FirstOrDefault(cell => key(cell.RowIndex, cell.ColumnIndex) > start) ?? hits.FirstOrDefault();
            return hit == null ? null : new SheetRange(_sheet, hit.RowIndex + 1, hit.ColumnIndex + 1, hit.RowIndex + 1, hit.ColumnIndex + 1);
        }

        /// <summary>
        /// Rows go back to the default height; columns get the width of their longest text.
        /// </summary>
        public void AutoFit()
        {
            if (_kind == RangeKind.Rows)
            {
                foreach (var row in Existing().Select(cell => cell.Row).Distinct())
                {
                    row.Height = -1;
                }
                return;
            }
            foreach (var column in Existing().GroupBy(cell => cell.ColumnIndex))
            {
                int chars = column.Max(cell => Convert.ToString(Read(cell))?.Length ?? 0);
                _sheet.Sheet.SetColumnWidth(column.Key, Math.Min(255, chars + 2) * 256);
            }
        }

        /// <summary>
        /// Removes the range's rows and moves the rows below up (callers delete whole rows).
        /// </summary>
        public void Delete()
        {
            var sheet = _sheet.Sheet;
            foreach (var row in Existing().Select(cell => cell.Row).Distinct().ToList())
            {
                sheet.RemoveRow(row);
            }
            if (_r2 <= sheet.LastRowNum)
            {
                sheet.ShiftRows(_r2, sheet.LastRowNum, _r1 - _r2 - 1);
            }
        }

        public void Clear()
        {
            foreach (var cell in Existing().ToList())
            {
                cell.Row.RemoveCell(cell);
            }
        }

        public void ClearFormats()
        {
            foreach (var cell in Existing())
            {
                cell.CellStyle = null;
            }
        }

        /// <summary>
        /// The cells of the range that exist in the sheet, by rows.
        /// </summary>
        IEnumerable<ICell> Existing()
        {
            var sheet = _sheet.Sheet;
            for (int r = _r1 - 1; r < _r2 && r <= sheet.LastRowNum; r++)
            {
                var row = sheet.GetRow(r);
                for (int c = _c1 - 1; row != null && c < _c2 && c < row.LastCellNum; c++)
                {
                    var cell = row.GetCell(c);
                    if (cell != null)
                    {
                        yield return cell;
                    }
                }
            }
        }

        ICell Cell(int r, int c)
        {
            var row = _sheet.Sheet.GetRow(r - 1) ?? _sheet.Sheet.CreateRow(r - 1);
            return row.GetCell(c - 1) ?? row.CreateCell(c - 1);
        }

        static object Read(ICell cell)
        {
            switch (cell?.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell?.CellType)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue.Value : cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return null;
            }
        }

        /// <summary>
        /// As Excel takes a value: null or "" empties the cell, text that reads as a number becomes
        /// one unless the cell's format is text ("@").
        /// </summary>
        void Write(int r, int c, object value)
        {
            if (value == null || "".Equals(value))
            {
                _sheet.Sheet.GetRow(r - 1)?.GetCell(c - 1)?.SetBlank();
                return;
            }
            var cell = Cell(r, c);
            switch (value)
            {
                case string s when cell.CellStyle.GetDataFormatString() != "@" && double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out double d):
                    cell.SetCellValue(d);
                    break;
                case string s:
                    cell.SetCellValue(s);
                    break;
                case bool b:
                    cell.SetCellValue(b);
                    break;
                case DateTime t:
                    cell.SetCellValue(t);
                    break;
                default:
                    cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    break;
            }
        }
    }
}
