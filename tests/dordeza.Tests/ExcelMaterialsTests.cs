/*
 * Drives the materials window through a full export, edit and import round trip on an assembly
 * that holds part A in configuration Long and part B in Default. A timer callback counts the
 * "Done: " lines in the progress text to know when a click has finished before it posts the next
 * one, and it fills each file dialog with the same workbook path. Between the two clicks the saved
 * workbook is rewritten so that A's own row names a new material.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using dordeza.ExcelMaterials;
using NPOI.HSSF.UserModel;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>"Add/Change Materials": export an assembly's materials to a workbook, edit it, import it back.</summary>
    public class ExcelMaterialsTests
    {
        [Fact]
        public void ImportSetsTheEditedMaterialOnlyOnThatPartInItsReferencedConfiguration()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ExcelMaterials" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var xls = Path.Combine(dir, "materials.xls");
            var host = new Host.SldWorks();
            // A has two configurations, both AISI 304, and a body with its own Brass material, so
            // it can be seen that the import touches only one of them.
            var a = new Host.PartDoc(Path.Combine(dir, "A.sldprt"));
            a.ConfigurationManager.AddConfiguration("Long", "", "", 0, "Default", "");
            a.SetMaterialPropertyName2("Default", "SOLIDWORKS Materials", "AISI 304");
            a.SetMaterialPropertyName2("Long", "SOLIDWORKS Materials", "AISI 304");
            a.AddBody("Plate", new double[] { 0, 0, 0, 1, 1, 1 }).SetMaterialProperty("", "SOLIDWORKS Materials.sldmat", "Brass");
            var b = new Host.PartDoc(Path.Combine(dir, "B.sldprt"));
            b.SetMaterialPropertyName2("Default", "SOLIDWORKS Materials", "1060 Alloy");
            var asm = new Host.AssemblyDoc(Path.Combine(dir, "Asm.sldasm"));
            asm.AddComponent(a, "Long");
            asm.AddComponent(b, "Default");
            host.AddDocument(asm);
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) };

            string progress = "";
            int clicks = 0;
            FormAnswerer.Run(addin.PrepareExcelMaterials, f =>
            {
                if (f is ExcelMaterialForm form)
                {
                    progress = form.progressTb.Text;
                    // Each finished export or import adds one "Done: " line, so this count reaches
                    // 2 once both clicks are through.
                    int done = Regex.Matches(progress, "Done: ").Count;
                    // A click is made only when done equals clicks, that is, after every earlier
                    // click has logged its Done line; ticks that come in between fall through and
                    // wait.
                    if (progress.Contains("ERROR") || done == 2)
                        form.Close();
                    else if (done == clicks)
                    {
                        // Export first, then edit the written workbook and import it.
                        if (clicks++ == 0)
                        {
                            form.includeBodiesCb.Checked = true;
                            // The click is posted rather than run inside the tick, so the tick
                            // returns and a later tick can fill the file dialog that the export
                            // opens.
                            form.BeginInvoke((Action)form.exportBtn.PerformClick);
                        }
                        else
                        {
                            EditPartMaterial(xls, "A", "Copper");
                            form.BeginInvoke((Action)form.importBtn.PerformClick);
                        }
                    }
                }
                else if (f.GetType().Name == "DialogForm")
                    FormAnswerer.AnswerFileDialog(f, xls);
                else
                    f.Close();
            });

            Assert.DoesNotContain("ERROR", progress);
            // Exactly one line may mention an update, and its first 11 characters are dropped
            // before the rest is compared.
            Assert.Equal("Material updated for part A", Assert.Single(progress.Split('\n').Where(l => l.Contains("updated"))).Substring(11).Trim());
            Assert.Equal("Copper", a.GetMaterialPropertyName2("Long", out string database));
            Assert.Equal("SOLIDWORKS Materials", database);
            Assert.Equal("AISI 304", a.GetMaterialPropertyName2("Default", out _));
            Assert.Equal("1060 Alloy", b.GetMaterialPropertyName2("Default", out _));
            Assert.Equal("Brass", a.Bodies[0].GetMaterialPropertyName("Long", out database));
            Assert.Equal("SOLIDWORKS Materials", database);
            Directory.Delete(dir, true);
        }

        /// <summary>Changes the material name on the part's own row (empty body name) of the exported sheet.</summary>
        static void EditPartMaterial(string path, string partName, string material)
        {
            HSSFWorkbook book;
            using (var stream = File.OpenRead(path))
                book = new HSSFWorkbook(stream);
            // Scans rows 5 through 14 of sheet Default and takes the first row whose column 0 is
            // the part name and whose column 2 is empty or absent; First throws if no row matches.
            var row = Enumerable.Range(5, 10).Select(i => book.GetSheet("Default").GetRow(i))
                .First(r => r.GetCell(0).StringCellValue == partName && (r.GetCell(2)?.StringCellValue ?? "") == "");
            row.GetCell(4).SetCellValue(material);
            // The read stream was closed above, so the file can be overwritten here.
            using (var stream = File.Create(path))
                book.Write(stream);
        }
    }
}
