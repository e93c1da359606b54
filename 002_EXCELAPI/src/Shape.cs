/*
 * Holds an Excel interop shape; only this assembly can create one.
 */
using Microsoft.Office.Interop.Excel;

namespace EXCEL_API
{
    public class Shape
    {
        private Microsoft.Office.Interop.Excel.Shape _shape;

        internal Shape(Microsoft.Office.Interop.Excel.Shape shape)
        {
            _shape = shape;
        }
    }
}
