/*
 * Builds an Excel workbook from an array of sheet templates, each holding key/value cells and an
 * optional table of headers and row objects. Render writes the table cell by cell, converting each
 * value to a string. Render2 writes the same headers but fills the table body with one bulk range
 * assignment. Both then delete the listed default sheet names that no template uses, activate the
 * flagged sheet and save in Xls format inside the application's using block. RenderToWorkbook and
 * SetRowsDataFromSource instead hand each sheet template a workbook or worksheet that is already
 * open.
 */
using System;
using System.Linq;

using EXCEL_API.Helper;

namespace EXCEL_API.Templates
{
    public class ExcelTemplate
    {
        /// <summary>
        /// Processed in array order. A template whose SheetName already exists in the workbook
        /// writes into that sheet instead of adding a new one.
        /// </summary>
        public SheetTemplate[] Sheets { get; set; }

        [Obsolete]
        public void Render(string outputPath)
        {
            
            using (var app = new Application(false))
            {
                var wb = app.NewWorkbook();

                foreach (var workbookSheet in this.Sheets)
                {
                    // The sheet is looked up first, and a new one is added only when GetSheet
                    // returns null.
                    var activeWs = wb.GetSheet(workbookSheet.SheetName);
                    if (activeWs == null)
                    {
                        activeWs = wb.AddSheet(workbookSheet.SheetName);
                    }

                    // CustomData is iterated without a null check, so every sheet template needs a
                    // collection here, even an empty one. Each AutoFit call refits all rows and
                    // columns of the sheet, because Worksheet.AutoFit defaults both flags to true.
                    foreach (var userData in workbookSheet.CustomData)
                    {
                        activeWs.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(userData.HeaderPos), userData.HeaderValue);
                        if (userData.HeaderAutoFit)
                        {
                            activeWs.AutoFit();
                        }

                        activeWs.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(userData.DataPos), userData.DataValue);
                        if (userData.DataAutoFit)
                        {
                            activeWs.AutoFit();
                        }
                    }

                    // A sheet without a table only gets a fit of every row and column, and the
                    // rest of the loop body is skipped.
                    if (workbookSheet.Table == null)
                    {
                        activeWs.AutoFit(true, true);
                        continue;
                    }

                    foreach (var header in workbookSheet.Table.Headers)
                    {
                        activeWs.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(header.Position), header.Value);
                        if (header.AutoFit)
                        {
                            activeWs.AutoFit();
                        }

                        // The second header cell is written only when Position2 is set, and it
                        // reuses the same AutoFit flag.
                        if (header.Position2 != null)
                        {
                            activeWs.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(header.Position2), header.Value2);
                            if (header.AutoFit)
                            {
                                activeWs.AutoFit();
                            }
                        }
                    }

                    // Data rows start at the row of FirstDataCell, or at row 1 when it is null.
                    // The counter then advances once per row object.
                    var dataRow = workbookSheet.Table.FirstDataCell != null ? Convert.ToInt32(EXCEL_API.Helper.Helper.ExcelRow(workbookSheet.Table.FirstDataCell)) : 1;

                    // When the table has no row data, the headers written above stay on the sheet
                    // and only the body is skipped.
                    if (workbookSheet.Table.RowsData == null) continue;
                    if (workbookSheet.Table.RowsData.Count() == 0) continue;

                    foreach (var row in workbookSheet.Table.RowsData)
                    {
                        foreach (var header in workbookSheet.Table.Headers)
                        {
                            // The target is the text ExcelCol returns for the header's position
                            // followed by the row number, so each header owns one column of the
                            // body.
                            var colExcelNotation = EXCEL_API.Helper.Helper.ExcelCol(header.Position);


                            var cell = colExcelNotation + dataRow;
                            try
                            {
                                // A null from the getter leaves the cell untouched, with neither a
                                // format nor a value written. Otherwise the number format is set
                                // before the string value.
                                var value = header.ValueGetter(row);

                                if (value != null)
                                {
                                    if (!string.IsNullOrEmpty(header.NumberFormat))
                                    {
                                        activeWs.GetCell(cell).NumberFormat = header.NumberFormat;
                                    }

                                    activeWs.SetCellValue(cell, Convert.ToString(value));

                                    if (header.AutoFit)
                                    {
                                        activeWs.AutoFit();
                                    }
                                }
                            }
                            catch(Exception ex)
                            {
                                throw ex;
                            }
                        }

                        dataRow++;
                    }
                }

                // Each of these six names is deleted unless some template uses it, so a template
                // keeps such a sheet by using that name.
                if (!Sheets.Any(s => s.SheetName == "Sheet1"))
                {
                    wb.DeleteSheet("Sheet1");
                }
                if (!Sheets.Any(s => s.SheetName == "Sheet2"))
                {
                    wb.DeleteSheet("Sheet2");
                }
                if (!Sheets.Any(s => s.SheetName == "Sheet3"))
                {
                    wb.DeleteSheet("Sheet3");
                }

                if (!Sheets.Any(s => s.SheetName == "List1"))
                {
                    wb.DeleteSheet("List1");
                }
                if (!Sheets.Any(s => s.SheetName == "List2"))
                {
                    wb.DeleteSheet("List2");
                }
                if (!Sheets.Any(s => s.SheetName == "List3"))
                {
                    wb.DeleteSheet("List3");
                }


                // Every flagged sheet is activated in array order, so when several are flagged the
                // last one stays active in the saved file.
                foreach (var sheet in this.Sheets)
                {
                    if (sheet.IsLastActiveSheet)
                    {
                        wb.ActivateSheet(sheet.SheetName);
                    }
                }


                // The format is fixed to Xls here rather than taken from outputPath.
                wb.SaveAs(outputPath, Workbook.SaveFormat.Xls);
            }
        }


        /// <summary>
        /// Follows the same flow as Render except for the table body. Values are gathered into a
        /// two-dimensional array and written with a single SetValues call on one range. Unlike
        /// Render, it keeps the raw getter results instead of strings and applies no NumberFormat
        /// or per-value AutoFit.
        /// </summary>
        public void Render2(string outputPath)
        {
            using (var app = new Application(false))
            {
                var wb = app.NewWorkbook();

                foreach (var sheetTemplate in this.Sheets)
                {
                    var activeWs = wb.GetSheet(sheetTemplate.SheetName);
                    if (activeWs == null)
                    {
                        activeWs = wb.AddSheet(sheetTemplate.SheetName);
                    }

                    foreach (var userData in sheetTemplate.CustomData)
                    {
                        activeWs.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(userData.HeaderPos), userData.HeaderValue);
                        if (userData.HeaderAutoFit)
                        {
                            activeWs.AutoFit();
                        }

                        activeWs.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(userData.DataPos), userData.DataValue);
                        if (userData.DataAutoFit)
                        {
                            activeWs.AutoFit();
                        }
                    }

                    if (sheetTemplate.Table == null)
                    {
                        activeWs.AutoFit(true, true);
                        continue;
                    }

                    foreach (var header in sheetTemplate.Table.Headers)
                    {
                        activeWs.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(header.Position), header.Value);
                        if (header.AutoFit)
                        {
                            activeWs.AutoFit();
                        }

                        if (header.Position2 != null)
                        {
                            activeWs.SetCellValue(EXCEL_API.Helper.Helper.ToExcelCell(header.Position2), header.Value2);
                            if (header.AutoFit)
                            {
                                activeWs.AutoFit();
                            }
                        }
                    }

                    // When FirstDataCell is null, this fixed reference is used instead and passed
                    // through the same Helper calls.
                    var firstDataCell = sheetTemplate.Table.FirstDataCell ?? "A-1";

                    var rowIx = EXCEL_API.Helper.Helper.ExcelRow(firstDataCell);
                    var colIx = EXCEL_API.Helper.Helper.ExcelCol(firstDataCell);

                    if(sheetTemplate.Table.RowsData == null) continue;
                    if(sheetTemplate.Table.RowsData.Count() == 0) continue;

                    var rowsData = sheetTemplate.Table.RowsData;

                    var startCell = activeWs.GetCell(EXCEL_API.Helper.Helper.ToExcelCell(firstDataCell));
                    // The range spans one row per row object and one column per header. With 3
                    // rows and 4 headers the offsets are 2 and 3, which matches the 3 by 4 array
                    // below.
                    var endCell = startCell.GetOffset(rowsData.Count() - 1, sheetTemplate.Table.Headers.Count() - 1);
                    var range = activeWs.GetRange(startCell, endCell);

                    var dataToWrite = new object[rowsData.Count(), sheetTemplate.Table.Headers.Count()];

                    for(var rowDataIx = 0; rowDataIx < rowsData.Count(); rowDataIx++)
                    {
                        // Header order decides column order, so Headers[0] fills the first column
                        // of the range.
                        for(var dataColIx = 0; dataColIx < sheetTemplate.Table.Headers.Count(); dataColIx++)
                        {
                            var getterValue = sheetTemplate.Table.Headers[dataColIx].ValueGetter(rowsData.ElementAt(rowDataIx));
                            dataToWrite[rowDataIx, dataColIx] = getterValue;
                        }
                    }

                    // A null getter result goes into the range as null rather than being skipped
                    // as in Render.
                    range.SetValues(dataToWrite);
                }

                if (!Sheets.Any(s => s.SheetName == "Sheet1"))
                {
                    wb.DeleteSheet("Sheet1");
                }
                if (!Sheets.Any(s => s.SheetName == "Sheet2"))
                {
                    wb.DeleteSheet("Sheet2");
                }
                if (!Sheets.Any(s => s.SheetName == "Sheet3"))
                {
                    wb.DeleteSheet("Sheet3");
                }

                if (!Sheets.Any(s => s.SheetName == "List1"))
                {
                    wb.DeleteSheet("List1");
                }
                if (!Sheets.Any(s => s.SheetName == "List2"))
                {
                    wb.DeleteSheet("List2");
                }
                if (!Sheets.Any(s => s.SheetName == "List3"))
                {
                    wb.DeleteSheet("List3");
                }


                foreach (var sheet in this.Sheets)
                {
                    if (sheet.IsLastActiveSheet)
                    {
                        wb.ActivateSheet(sheet.SheetName);
                    }
                }

                wb.SaveAs(outputPath, Workbook.SaveFormat.Xls);
            }
        }

        /// <summary>
        /// Creating, saving and closing the workbook are left to the caller, and each sheet
        /// template renders itself into it.
        /// </summary>
        public void RenderToWorkbook(Workbook existingWorkbook)
        {
            foreach (var sheet in Sheets)
            {
                sheet.RenderSheet(existingWorkbook);
            }
        }

        /// <summary>
        /// Opens the source file in its own application wrapper. For every template it activates
        /// the sheet with the same name and lets that template read its rows as T. Nothing is saved
        /// back to the source.
        /// </summary>
        public void SetRowsDataFromSource<T>(string sourcePath)
            where T : new()
        {
            using (var app = new Application(false))
            {
                var wb = app.OpenWorkbook(sourcePath);
                foreach (var s in Sheets)
                {
                    var ws = wb.ActivateSheet(s.SheetName);
                    s.SetRowsDataFromSource<T>(ws);
                }
            }
        }
    }
}
