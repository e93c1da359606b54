using System;
using System.IO;
using System.Linq;
using dordeza.DxfToBody;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>DXF To Body in the stand-in host, as the command tab runs it.</summary>
    public class DxfToBodyTests
    {
        [Fact]
        public void EachDxfOfAFolderBecomesAnExtrudedPartBesideItAndAMissingPathIsReported()
        {
            var dir = Path.Combine(Path.GetTempPath(), "DxfToBody-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A 100 x 40 mm outline and a 30 x 30 mm one, as LINE entities.
            foreach (var (name, w, h) in new[] { ("plate", 100, 40), ("rib", 30, 30) })
                File.WriteAllText(Path.Combine(dir, name + ".dxf"), string.Join("\n", new[] { "0", "SECTION", "2", "ENTITIES" }
                    .Concat(new[] { (0, 0, w, 0), (w, 0, w, h), (w, h, 0, h), (0, h, 0, 0) }.SelectMany(l => new object[] { 0, "LINE", 8, 0, 10, l.Item1, 20, l.Item2, 11, l.Item3, 21, l.Item4 }.Select(o => o.ToString())))
                    .Concat(new[] { "0", "ENDSEC", "0", "EOF" })));
            // An open outline: two LINEs whose ends do not meet.
            File.WriteAllText(Path.Combine(dir, "open.dxf"), string.Join("\n", "0", "SECTION", "2", "ENTITIES", "0", "LINE", "8", "0", "10", "0", "20", "0", "11", "50", "21", "0",
                "0", "LINE", "8", "0", "10", "50", "20", "0", "11", "50", "21", "20", "0", "ENDSEC", "0", "EOF"));
            var host = new Host.SldWorks();
            host.AddDocument(new Host.PartDoc());
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) };

            string log = null;
            // The runs are posted to the window, so the timer can answer what they open.
            var windows = FormAnswerer.Run(addin.DxfToBody, f =>
            {
                if (!(f is DxfToBodyForm form))
                    f.Close();
                else if (log == null)
                {
                    log = "";
                    form.BeginInvoke((Action)(() =>
                    {
                        form.inputDxfPathTb.Text = Path.Combine(dir, "missing");
                        form.runBtn.PerformClick();
                        form.inputDxfPathTb.Text = dir;
                        form.thicknessNumTb.Value = 5;
                        form.sketchPlaneTb.SelectedItem = "Top Plane";
                        form.runBtn.PerformClick();
                        log = form.progressTb.Text;
                        form.Close();
                    }));
                }
            });

            Assert.Contains("ERROR: Invalid DXF path!", log);
            Assert.Equal(2, log.Split('\n').Count(l => l.Contains("Saving to")));
            Assert.Contains("WARNING: Unable to determine extrude region. File open.dxf needs review.", log);
            // The open outline's part is left open for review.
            Assert.Equal(2, host.Documents.Count);
            foreach (var (name, w, h) in new[] { ("plate", 0.1, 0.04), ("rib", 0.03, 0.03) })
            {
                int errors = 0, warnings = 0;
                var part = (Host.PartDoc)host.OpenDoc6(Path.Combine(dir, name + ".SLDPRT"), 1, 1, "", ref errors, ref warnings);
                Assert.Equal(new[] { "ProfileFeature", "Extrusion" }, part.Features.Skip(4).Select(x => x.TypeName));
                // Top Plane: the outline lies in x and y, the 5 mm thickness goes along z.
                Assert.Equal(new[] { 0, 0, 0, w, h, 0.005 }, Assert.Single(part.Bodies).Box.Select(x => Math.Round(x, 6)));
            }
            Directory.Delete(dir, true);
        }
    }
}
