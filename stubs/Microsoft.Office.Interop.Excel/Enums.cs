// Stands in for the enumerations of Excel's and Office's automation libraries that EXCEL_API names.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlExcel8,
        xlOpenXMLWorkbook
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange
    }

    public enum XlFindLookIn
    {
        xlValues
    }

    public enum XlLookAt
    {
        xlWhole
    }

    public enum XlSearchOrder
    {
        xlByRows,
        xlByColumns
    }

    public enum XlSearchDirection
    {
        xlNext,
        xlPrevious
    }
}

namespace Microsoft.Office.Core
{
    /// <summary>
    /// True is -1 and False 0, as EXCEL_API's TriState has them.
    /// </summary>
    public enum MsoTriState
    {
        msoFalse = 0,
        msoTrue = -1
    }

    /// <summary>
    /// Cast from EXCEL_API's PictureCompress: DocDefault -1, False 0, True 1.
    /// </summary>
    public enum MsoPictureCompress
    {
        DocDefault = -1,
        False,
        True
    }
}
