/*
 * Splits dash-separated cell ids such as "B-3" into the plain address "B3", the column letters "B"
 * or the row number 3. Every method throws FormatException when the text has no dash.
 */
using System;
using System.Linq;

namespace EXCEL_API.Helper
{
    public static class Helper
    {
        public static string ToExcelCell(this string pos)
        {
            if (!pos.Contains("-"))
            {
                throw new FormatException("Only - separed cell id works with this function!( i.e.  B-3");
            }
            return pos.Replace("-", "");
        }
        public static string ExcelCol(this string pos)
        {
            if (!pos.Contains("-"))
            {
                throw new FormatException("Only - separed cell id works with this function!( i.e.  B-3");
            }

            // The column letters are everything before the first dash.
            return pos.Substring(0, pos.IndexOf('-'));
        }

        public static int ExcelRow(this string pos)
        {
            if (!pos.Contains("-"))
            {
                throw new FormatException("Only - separed cell id works with this function!( i.e.  B-3");
            }
            // Takes everything after the first dash, so "B-3" yields "3", and a row that is not a
            // number throws.
            var rowpart = pos.Substring(pos.IndexOf('-') + 1, pos.Length - pos.IndexOf('-') - 1);

            if (!Int32.TryParse(rowpart,out int position))
            {
                throw new FormatException($"Failed to parse row number {rowpart} to int!");
            }
            return position;
        }

    }
}
