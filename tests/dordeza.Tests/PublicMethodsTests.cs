/*
 * Tests that call the add-in's public DordeZa methods against an in-memory SolidWorks host and
 * check the files and features they produce. Each test builds a document, registers it with the
 * host, runs one method on a fresh add-in, and then inspects the host's state and a temporary
 * folder. xUnit makes a new instance for every test, so each test gets its own host and folder,
 * and Dispose removes that folder afterwards. Methods that open windows run through
 * FormAnswerer.Run, and the tests compare the window texts it returns.
 */
using System;
using System.IO;
using System.Linq;
using dordeza.SimulationsExport;
using NPOI.XSSF.UserModel;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>The DordeZa methods called through COM rather than from the command tab.</summary>
    public class PublicMethodsTests : IDisposable
    {
        readonly Host.SldWorks _host = new Host.SldWorks();
        /// <summary>
        /// The folder gets a unique name from a GUID, so tests in parallel never share files.
        /// </summary>
        readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dordeza-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// A new add-in is built on each call, but it always wraps the same _host, so it sees every
        /// document the test added.
        /// </summary>
        DordeZa Addin() => new DordeZa { SWInstance = new SW_API.SldWorks(_host, -1) };

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void SketchToGarmelioSavesTheFirstCutListTableBesideTheDrawing()
        {
            var drawing = _host.AddDocument(new Host.DrawingDoc(Path.Combine(_dir, "Frame.SLDDRW")));
            var table = new Host.TableAnnotation();
            // Row 0 is a header. The assertion reads row 1, column 1, so the "4" must be copied
            // from the data row with the header kept above it.
            table.Rows.Add(new[] { "ITEM NO.", "QTY." });
            table.Rows.Add(new[] { "1", "4" });
            drawing.AddFeature("Cut-List-Table1", "WeldmentTableFeat").Definition = new Host.WeldmentCutListFeature { Tables = { table } };

            Addin().SketchToGarmelio();

            // The workbook must take the drawing's folder and base name, with .xlsx in place of
            // .SLDDRW.
            using (var book = new XSSFWorkbook(Path.Combine(_dir, "Frame.xlsx")))
                Assert.Equal("4", book.GetSheetAt(0).GetRow(1).GetCell(1).StringCellValue);
        }

        [Fact]
        public void BatchTabAndSlotMakesATabOnEachSideOfTheTabPlateIntoTheSlotPlate()
        {
            var part = _host.AddDocument(new Host.PartDoc());
            // Boxes are given as min x, y, z and then max x, y, z. The wall spans y 0.05 to 0.053,
            // so it is 0.003 thick, which is the expected TabThickness. It also starts at z 0.005,
            // on the plate's top.
            var plate = part.AddBody("Plate", new[] { 0, 0, 0, 0.1, 0.1, 0.005 });
            var wall = part.AddBody("Wall", new[] { 0.02, 0.05, 0.005, 0.08, 0.053, 0.05 });
            plate.AddBoxFaces();
            wall.AddBoxFaces();
            // The wall's bottom normal is off by rounding.
            wall.Faces[4].Normal = new[] { 0, 1e-12, -1 };
            // Faces: -x, +x, -y, +y, -z, +z. First the plate's top, then the wall's side.
            plate.Faces[5].Select4(true, null);
            wall.Faces[2].Select4(true, null);

            Addin().BatchTabAndSlot();

            // Each TabAndSlot feature must hold exactly one group, and two features are expected,
            // each on a different tab edge.
            var groups = part.Features.Where(f => f.TypeName == "TabAndSlot").Select(f => Assert.Single(((Host.TabAndSlotFeatureData)f.Definition).Groups)).ToList();
            Assert.Equal(2, groups.Count);
            Assert.NotSame(groups[0].SelectionTabEdge, groups[1].SelectionTabEdge);
            Assert.All(groups, g =>
            {
                // The slot goes through the plate's bottom face (-z) and the tab sits on the
                // wall's -z face, even though that face's normal was nudged.
                Assert.Same(plate.Faces[4], g.SelectionSlotFace);
                Assert.Same(wall.Faces[4], g.TabFace);
                Assert.Equal(0.003, g.TabThickness, 9);
                Assert.Equal(0.025, g.D1OffsetFromStart, 9);
            });
        }

        [Fact]
        public void RenamePartsRenamesTheUniqueComponentsInOrderAndSavesTheAssembly()
        {
            Host.PartDoc Part(string name)
            {
                var p = new Host.PartDoc(Path.Combine(_dir, name + ".SLDPRT"));
                int errors = 0, warnings = 0;
                // Each part is saved first so it has a file that renaming can replace.
                p.Save3(1, ref errors, ref warnings);
                return p;
            }
            var asm = new Host.AssemblyDoc(Path.Combine(_dir, "Frame.SLDASM"));
            Host.PartDoc leg = Part("Leg"), top = Part("Top");
            asm.AddComponent(leg, "Default");
            asm.AddComponent(top, "Default");
            asm.AddComponent(leg, "Default");
            // Leg appears three times, once in another configuration. The expected names number
            // parts by first appearance (Leg 1, Top 2) and instances 1 to 3, whatever their
            // configuration.
            asm.AddComponent(leg, "Long");
            _host.AddDocument(asm);

            Addin().RenameParts();

            Assert.Equal(new[] { "Poz-1-1", "Poz-2-1", "Poz-1-2", "Poz-1-3" }, asm.Components.Select(c => c.Name2));
            // Only one file per unique part remains, so Leg.SLDPRT and Top.SLDPRT must not be left
            // behind.
            Assert.Equal(new[] { "Frame.SLDASM", "Poz-1.SLDPRT", "Poz-2.SLDPRT" }, Directory.GetFiles(_dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            // The saved assembly must reference the renamed part file.
            Assert.Contains("Poz-2.SLDPRT", File.ReadAllText(Path.Combine(_dir, "Frame.SLDASM")));
        }

        [Fact]
        public void SaveBodiesSavesEachVisibleBodyInItsFolderAndAHiddenBodyDoesNotBreakIt()
        {
            var part = _host.AddDocument(new Host.PartDoc(Path.Combine(_dir, "Plates.SLDPRT")));
            part.AddBody("Plate1", new[] { 0, 0, 0, 0.1, 0.1, 0.005 });
            part.AddBody("Hidden", new[] { 0, 0, 0, 0.1, 0.1, 0.005 }, true, false);
            part.AddBody("Plate2", new[] { 0, 0, 0.01, 0.1, 0.1, 0.015 });
            part.AddFeature("SPLIT-PLANE", "RefPlane");

            var windows = FormAnswerer.Run(() => Addin().SaveBodies());

            // Exactly one window is expected, so the hidden body must not raise an error message.
            Assert.Equal("Information: Active document exported successfully!", Assert.Single(windows));
            // Only the two visible bodies get a folder, and each folder holds the body's part file
            // and an image.
            Assert.Equal(new[] { "Plate1", "Plate2" }, Directory.GetDirectories(_dir).Select(Path.GetFileName).OrderBy(n => n));
            foreach (var body in new[] { "Plate1", "Plate2" })
                Assert.Equal(new[] { body + ".SLDPRT", body + ".jpg" }, Directory.GetFiles(Path.Combine(_dir, body)).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.NotNull(part.FeatureByName("Save bodies1"));
        }

        [Fact]
        public void ExportSimulationsListsTheStudiesOfTheActiveDocumentAndExportsTheCheckedOnes()
        {
            var part = _host.AddDocument(new Host.PartDoc(Path.Combine(_dir, "Beam.SLDPRT")));
            var simulation = new SolidWorks.Interop.cosworks.CwAddincallback(_host);
            _host.AddIns["Simulation"] = simulation;
            var studies = ((SolidWorks.Interop.cosworks.CosmosWorks)simulation.CosmosWorks).GetDocument(part).StudyManager.Studies;
            studies.Add(new SolidWorks.Interop.cosworks.CWStudy { Name = "Static 1" });
            studies.Add(new SolidWorks.Interop.cosworks.CWStudy { Name = "Static 2" });
            string[] listed = null;

            var windows = FormAnswerer.Run(() => Addin().ExportSimulations(), f =>
            {
                // Every other window is closed so the run can continue. The null check makes the
                // list be read and Export be clicked only once.
                if (!(f is SimulationForm form))
                    f.Close();
                else if (listed == null)
                {
                    listed = form.simulationListBox.Items.Cast<string>().ToArray();
                    form.simulationListBox.SetItemChecked(1, true);
                    // Clicked after this tick, so the timer answers the message box the export shows.
                    form.BeginInvoke((Action)form.exportBtn.PerformClick);
                }
            });

            Assert.Equal(new[] { "Static 1", "Static 2" }, listed);
            Assert.Contains(": Simulations exported.", windows);
            // Only the checked second study is exported, as a file named after the study with no
            // extension.
            Assert.Equal(new[] { "Static 2" }, Directory.GetFiles(_dir).Select(Path.GetFileName));
        }
    }
}
