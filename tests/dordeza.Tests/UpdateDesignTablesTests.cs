/*
 * Writes a two-column workbook of parameter names and values. Two parts and an assembly, each with
 * a one-row design table, are opened, and the update command runs with its file dialog answered by
 * the workbook path. Each document is then closed and opened again from dir before its design
 * table is checked.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.XSSF.UserModel;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>UpdateDesignTables: the values of a workbook go into the design tables of an assembly's parts and of the assembly.</summary>
    public class UpdateDesignTablesTests
    {
        [Fact]
        public void TheWorkbooksValuesGoIntoEachDesignTableByRowEvenPastABlankValue()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var xlsx = Path.Combine(dir, "values.xlsx");
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            // Row 0 is a header. D2@Sketch1 has no value, and the row after it has a value but no
            // name; null entries leave their cells uncreated.
            string[][] rows = { new[] { "Parameter", "Vrednost" }, new[] { "D1@Sketch1", "15" }, new[] { "D2@Sketch1", null }, new[] { null, "3" }, new[] { "D1@Boss", "7" }, new[] { "$PRP@Note", "new" } };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < 2; c++)
                    if (rows[r][c] != null)
                        row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (var fs = File.Create(xlsx))
                book.Write(fs, false);

            var host = new Host.SldWorks();
            var p1 = host.AddDocument(new Host.PartDoc(Path.Combine(dir, "P1.SLDPRT")) { DesignTable = new Host.DesignTable(new object[] { "", "D1@Sketch1", "D2@Sketch1" }, new object[] { "Default", 10.0, 20.0 }) });
            var p2 = host.AddDocument(new Host.PartDoc(Path.Combine(dir, "P2.SLDPRT")) { DesignTable = new Host.DesignTable(new object[] { "", "D1@Boss", "D9@Boss" }, new object[] { "Default", 1.0, 9.0 }) });
            var asm = host.AddDocument(new Host.AssemblyDoc(Path.Combine(dir, "A.SLDASM")) { DesignTable = new Host.DesignTable(new object[] { "", "$PRP@Note" }, new object[] { "Default", "old" }) });
            asm.AddComponent(p1, "Default");
            asm.AddComponent(p2, "Default");
            asm.AddComponent(p1, "Other");
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) };

            var windows = FormAnswerer.Run(addin.UpdateDesignTables, f =>
            {
                if (f.Text == "Open")
                    FormAnswerer.AnswerFileDialog(f, xlsx);
                else
                    f.Close();
            });

            // The last window is a message box with an empty title.
            Assert.Equal(": Design tables updated.", windows.Last());
            Host.DesignTable Saved(string name)
            {
                int errors = 0, warnings = 0;
                host.CloseDoc(name);
                return host.OpenDoc6(Path.Combine(dir, name), 0, 0, "", ref errors, ref warnings).GetDesignTable();
            }
            var t1 = Saved("P1.SLDPRT");
            // D1@Sketch1 goes from 10 to 15, and the blank value replaces 20 with null for
            // D2@Sketch1.
            Assert.Equal(new object[] { 15.0, null }, new[] { t1.GetEntryValue(1, 1), t1.GetEntryValue(1, 2) });
            var t2 = Saved("P2.SLDPRT");
            // D1@Boss gets 7 even though it comes after the blank value and the nameless row;
            // D9@Boss is not in the workbook and keeps 9.
            Assert.Equal(new object[] { 7.0, 9.0 }, new[] { t2.GetEntryValue(1, 1), t2.GetEntryValue(1, 2) });
            Assert.Equal("new", Saved("A.SLDASM").GetEntryValue(1, 1));
            Directory.Delete(dir, true);
        }
    }
}
