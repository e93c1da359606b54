using System;
using System.IO;
using System.Linq;
using EXCEL_API;
using EXCEL_API.Templates;
using Xunit;

namespace EXCEL_API.Tests
{
    public class WorkbookTests
    {
        class Material
        {
            public string Part { get; set; }
            public string Body { get; set; }
            public string Name { get; set; }
        }

        static SheetTemplate MaterialSheet(string name)
        {
            Func<string, string, Func<object, object>, Action<object, string>, TableHeaderTemplate> header =
                (pos, value, get, set) => new TableHeaderTemplate { Position = pos, Value = value, ValueGetter = get, ValueSetter = set };
            return new SheetTemplate
            {
                SheetName = name,
                CustomData = new[] { new KeyDataTemplate { HeaderPos = "A-1", HeaderValue = "Configuration:", DataPos = "B-1", DataValue = name } },
                Table = new TableTemplate
                {
                    FirstDataCell = "A-6",
                    Headers = new[]
                    {
                        header("A-5", "Part name", r => ((Material)r).Part, (r, v) => ((Material)r).Part = v),
                        header("B-5", "Body Name", r => ((Material)r).Body, (r, v) => ((Material)r).Body = v),
                        header("C-5", "Material Name", r => ((Material)r).Name, (r, v) => ((Material)r).Name = v),
                    },
                },
            };
        }

        [Fact]
        public void TemplateWorkbookReadsBackAsWritten()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var sheet = MaterialSheet("Default");
            sheet.Table.RowsData = new[]
            {
                new Material { Part = "Frame", Body = "", Name = "Steel" },
                new Material { Part = "Frame", Body = "Plate-1", Name = "Aluminium" },
            };
            new ExcelTemplate { Sheets = new[] { sheet } }.Render2(path);
            path = Path.ChangeExtension(path, ".xls");

            using (var app = new Application())
            using (var wb = app.OpenWorkbook(path))
            {
                Assert.Equal(1, wb.SheetCount);
                var ws = wb.GetSheet("Default");
                Assert.Equal("Default", ws.GetCell(1, 2).GetStringValue());
                var body = ws.GetRow(5).FindFirst("Body Name");
                Assert.Equal(2, body.ColumnIx);
                Assert.Equal(new[] { "Default", "Body Name", "Plate-1" }, ws.GetColumn(body.ColumnIx).GetStringValues(true));
                Assert.Equal(new object[] { "Frame", null, "Steel" }, ws.GetRow(6).GetValues().Take(3));
                Assert.Equal(new[] { "Frame", "Steel" }, ws.GetRow(6).GetStringValues(true));
            }

            // Read back as the materials import does: the empty cell comes back as "".
            var source = new ExcelTemplate { Sheets = new[] { MaterialSheet("Default") } };
            source.SetRowsDataFromSource<Material>(path);
            var rows = source.Sheets[0].Table.RowsData.Cast<Material>().ToArray();
            Assert.Equal(new[] { "", "Plate-1" }, rows.Select(r => r.Body));
            Assert.Equal(new[] { "Steel", "Aluminium" }, rows.Select(r => r.Name));
        }

        [Fact]
        public void ParameterSheetSavedAsXlsxReadsNumbersBack()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var app = new Application())
            using (var wb = app.NewWorkbook())
            {
                var ws = wb.ActiveSheet;
                ws.SetCellValue("A1", "Parameter");
                ws.SetCellValue("B1", "Vrednost");
                ws.SetCellValue("A2", "D1@Sketch1");
                ws.SetCellValue("B2", "25.5");
                wb.SaveAs(path);
            }

            using (var app = new Application())
            using (var wb = app.OpenWorkbook(path))
            {
                var ws = wb.ActiveSheet;
                var names = ws.GetColumn(ws.GetRow(1).FindFirst("Parameter").ColumnIx);
                var values = ws.GetColumn(ws.GetRow(1).FindFirst("Vrednost").ColumnIx);
                Assert.Equal(new[] { "Parameter", "D1@Sketch1" }, names.GetStringValues(true));
                Assert.Equal(new object[] { "Vrednost", 25.5 }, values.GetValues(true));
            }
        }
    }
}
