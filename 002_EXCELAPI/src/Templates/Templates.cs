using EXCEL_API.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EXCEL_API.Templates
{
    public class SheetTemplate
    {
        /// <summary>
        /// This should be same as original
        /// </summary>
        public string SheetName { get; set; }
        public bool IsLastActiveSheet { get; set; }
        /// <summary>
        /// declare table data binds from this line
        /// </summary>
        public TableTemplate Table { get; set; }
        /// <summary>
        /// additional data to render, but rows data(maybe better to be tables so can have header) used rather this!
        /// </summary>
        public KeyDataTemplate[] CustomData { get; set; }
        public void RenderSheet(Workbook workbook)
        {
            // Reuses the sheet of the same name, else adds one with that name.
            var sheet = workbook.GetSheet(SheetName);
            if (sheet == null)
            {
                sheet = workbook.AddSheet(SheetName);
            }

            // CustomData may be null. Each autofit call refits the whole sheet, not one cell.
            foreach (var kdt in CustomData ?? Enumerable.Empty<KeyDataTemplate>())
            {
                if (kdt.HeaderPos != null)
                {
                    sheet.SetCellValue(kdt.HeaderPos.ToExcelCell(), kdt.HeaderValue);
                    if (kdt.HeaderAutoFit)
                    {
                        sheet.AutoFit(true, true);
                    }
                }
                sheet.SetCellValue(kdt.DataPos.ToExcelCell(), kdt.DataValue);
                if (kdt.DataAutoFit)
                {
                    sheet.AutoFit(true, true);
                }
            }

            if (Table == null)
            {
                return;
            }
            // Nothing below runs without rows, including the headers, so an empty table leaves
            // only the custom data.
            if (Table.RowsData == null || Table.RowsData.Count() == 0)
            {
                return;
            }
            if (Table.RenderHeaders)
            {
                foreach (var tht in Table.Headers)
                {
                    sheet.SetCellValue(tht.Position.ToExcelCell(), tht.Value);
                    if (tht.AutoFit)
                    {
                        sheet.AutoFit(true, true);
                    }
                    if (tht.Position2 != null)
                    {
                        sheet.SetCellValue(tht.Position2.ToExcelCell(), tht.Value2);
                        if (tht.AutoFit2)
                        {
                            sheet.AutoFit(true, true);
                        }
                    }
                }
            }
           


            var RowsData = Table.RowsData;
    
            // Falls back to the top-left cell when no first data cell is given.
            var startCellPosString = Table.FirstDataCell ?? "A-1";
            var startCell = sheet.GetCell(startCellPosString.ToExcelCell());
            // The range runs from the first data cell to the last header's column, so the last
            // header must hold the rightmost column and columns count from the first data cell's
            // column.
            var startCol = new TableHeaderTemplate { Position = startCellPosString }.GetPositionColumnNumber();
            var rangeEnd = startCell.GetOffset(RowsData.Count() - 1, Table.Headers.Last().GetPositionColumnNumber() - startCol);
            var range = sheet.GetRange(startCell, rangeEnd);

            var values = new object[range.RowCount, range.ColumnCount];
            for (int rowi = 0; rowi < RowsData.Count(); rowi++)
            {
                for (int coli = 0; coli < Table.Headers.Count(); coli++)
                {
                    var header = Table.Headers[coli];
                    var value = header.ValueGetter(RowsData.ElementAt(rowi));
                    // The slot is picked by the header's absolute column number less the first data
                    // cell's column, not by its index, so headers may skip columns, leaving gaps null.
                    values[rowi, header.GetPositionColumnNumber() - startCol] = value;
                }
            }
            range.SetValues(values);
        }

        public IEnumerable<T> SetRowsDataFromSource<T>(Worksheet xlsWorksheet) where T : new()
        {
            // Reading only works for the sheet this template describes.
            if (xlsWorksheet.Name != SheetName)
            {
                throw new Exception("Source worksheet and template sheet do not match!");
            }

            var retRows = new List<T>();
            var startCellPos = Table.FirstDataCell.ExcelRow();
            // Assumes the used range starts at row 1. Example: used range of 10 rows with first
            // data cell on row 3 gives 10 - 2 = 8 data rows.
            var rowsCount = xlsWorksheet.GetUsedRange().RowCount - (startCellPos - 1);
            var colsCount = Table.Headers.Count();

            Cell startCell = xlsWorksheet.GetCell(Table.FirstDataCell.ToExcelCell());
            var rangeEnd = startCell.GetOffset(rowsCount - 1, colsCount - 1);

            object[,] values = xlsWorksheet.GetRange(startCell, rangeEnd).GetValues();

            for (int rowi = 0; rowi < rowsCount; rowi++)
            {
                var t = new T();
                for (int coli = 0; coli < colsCount; coli++)
                {
                    if (Table.Headers[coli].ValueSetter == null)
                    {
                        throw new Exception("Table template must have a ValueSetter defined!");
                    }
                    // Interop arrays are 1-based, hence the +1 on both indexes. Empty cells reach
                    // the setter as an empty string.
                    Table.Headers[coli].ValueSetter(t, values[rowi + 1, coli + 1]?.ToString() ?? "");
                }
                retRows.Add(t);
            }
            // The rows read are stored back as the table's data, so a later render writes them out
            // again.
            Table.RowsData = retRows.Cast<Object>().ToList();
            return retRows;
        }

    }


    public class TableHeaderTemplate
    {
        /// <summary>
        /// should be domething like A-1 etc(Excel cell identifier)
        /// </summary>
        public string Position { get; set; }
        /// <summary>
        /// the cell value to render.
        /// </summary>
        public string Value { get; set; }
        public string NumberFormat { get; set; }
        public bool AutoFit { get; set; }
        /// <summary>
        /// also fill to one more position(in case merged cells!)
        /// </summary>
        public string Position2 { get; set; }
        public string Value2 { get; set; }
        public string NumberFormat2 { get; set; }
        public bool AutoFit2 { get; set; }
        public Func<Object, Object> ValueGetter { get; set; }
        public Action<Object, string> ValueSetter { get; set; }

        /// <summary>
        /// Converts the column letters to a 1-based number, e.g. "AB" gives 1*26 + 2 = 28. Letters
        /// must be upper case.
        /// </summary>
        public int GetPositionColumnNumber()
        {
            var colpart = Position.ExcelCol();
            int position = 0;
            int mul = 1;
            for (int pos = colpart.Length - 1; pos >= 0; pos--)
            {
                position += (colpart[pos] - 'A' + 1) * mul;
                mul *= 26;
            }
            return position;
        }
    }

    public class TableTemplate
    {
       

        /// <summary>
        /// draw headers
        /// </summary>
        public bool RenderHeaders { get; set; } = true;
        public TableHeaderTemplate[] Headers { get; set; }

        /// <summary>
        /// where to drop the rows below, doesn't need to be position of first line but bellow, top left
        /// </summary>
        public string FirstDataCell { get; set; }
        public IEnumerable<Object> RowsData { get; set; }
    }

}
