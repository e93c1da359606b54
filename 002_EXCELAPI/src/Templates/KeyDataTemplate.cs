/*
 * Holds one label cell and one value cell and writes them into a worksheet, writing the label only
 * when a header position is present.
 */
using System;

using EXCEL_API.Helper;

namespace EXCEL_API.Templates
{
    public class KeyDataTemplate
    {
        public string HeaderPos { get; set; }
        public string HeaderValue { get; set; }
        public bool HeaderAutoFit { get; set; }
        public string DataPos { get; set; }
        public string DataValue { get; set; }
        public bool DataAutoFit { get; set; }

        /// <summary>
        /// Leaves every property unset and skips validation, so callers filling properties directly
        /// must set DataPos themselves.
        /// </summary>
        public KeyDataTemplate()
        {

        }

        public KeyDataTemplate(string headerPos, string headerValue, string dataPos, string dataValue)
        {
            if(string.IsNullOrEmpty(headerPos) || string.IsNullOrEmpty(dataPos))
            {
                throw new Exception("Header and Data cell references is mandatory!");
            }

            this.HeaderPos = headerPos;
            this.HeaderValue = headerValue;
            this.DataPos = dataPos;
            this.DataValue = dataValue;
        }

        /// <summary>
        /// In this data-only form the header fields stay null, so RenderKeyDataCells writes just
        /// the data cell.
        /// </summary>
        public KeyDataTemplate(string dataPos, string dataValue)
        {
            if (string.IsNullOrEmpty(dataPos))
            {
                throw new Exception("Data cell references is mandatory!");
            }

            this.HeaderPos = null;
            this.HeaderValue = null;
            this.DataPos = dataPos;
            this.DataValue = dataValue;
        }

        public void RenderKeyDataCells(Worksheet worksheet)
        {
            if(HeaderPos != null)
            {
                worksheet.SetCellValue(Helper.Helper.ToExcelCell(HeaderPos), HeaderValue);

                if(HeaderAutoFit)
                {
                    // Calls AutoFit on this cell's wrapper rather than the whole-sheet AutoFit
                    // that ExcelTemplate.Render uses.
                    worksheet.GetCell(Helper.Helper.ToExcelCell(HeaderPos)).AutoFit();
                }
            }

            worksheet.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(DataPos), DataValue);

            if(DataAutoFit)
            {
                worksheet.GetCell(EXCEL_API.Helper.Helper.ToExcelCell(DataPos)).AutoFit();
            }
        }
    }
}
