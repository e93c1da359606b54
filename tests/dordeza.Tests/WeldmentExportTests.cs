/*
 * Exports a weldment part with two cut list folders, one holding two tube bodies and one holding a
 * single plate. The export goes through the weldment export window with STEP output and a name
 * template built from the file name and the Description. The timer callback sets up and clicks the
 * window once, closes the completion box, and closes the window on a later tick.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dordeza.WeldmentToStep;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>Weldment Export through its command and window, on a part built in the stand-in host.</summary>
    public class WeldmentExportTests
    {
        [Fact]
        public void EachWeldmentBodyGivesOneFileNamedByTheTemplateAndRepeatedNamesAreCounted()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var part = new Host.PartDoc(Path.Combine(dir, "Frame.SLDPRT"));
            var tubes = part.AddCutListFolder("Cut-List-Item1", (int)SW_API.BodyFolderType.WeldmentCutListFolder, (int)SW_API.CutListType.WeldmentCutList,
                part.AddBody("Tube1", new double[6]), part.AddBody("Tube2", new double[6]));
            tubes.CustomPropertyManager.Add3("Description", 30, "Tube 40x40", 1);
            var plate = part.AddCutListFolder("Cut-List-Item2", (int)SW_API.BodyFolderType.WeldmentCutListFolder, (int)SW_API.CutListType.WeldmentCutList,
                part.AddBody("Plate1", new double[6]));
            plate.CustomPropertyManager.Add3("Description", 30, "Flat 50x5", 1);
            var host = new Host.SldWorks();
            host.AddDocument(part);
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) };

            WeldmentExportForm window = null;
            bool done = false;
            var seen = FormAnswerer.Run(addin.PrepareWeldmentExport, f =>
            {
                if (f is WeldmentExportForm form)
                {
                    // The export ends with a message box; the window is closed on a later tick, once the box is gone.
                    if (done)
                        form.Close();
                    // The window is set up and clicked only on the first tick that sees it; later
                    // ticks leave it alone apart from the Close above.
                    if (window != null)
                        return;
                    window = form;
                    Control C(string name) => form.Controls[name];
                    ((CheckBox)C("relativeDirCb")).Checked = true;
                    C("outputNameTb").Text = "[fn]-[wldprp:Description]";
                    ((ComboBox)C("exportToCb")).SelectedItem = WeldmentExportTo.Step214;
                    ((Button)C("runExportBtn")).PerformClick();
                }
                else
                {
                    f.Close();
                    // Any other window is the completion box, so closing it marks the export as
                    // done.
                    done = true;
                }
            });

            Assert.Contains("IB-CADDY Tools: Weldment export complete!", seen);
            // The folder of two tube bodies gives one file marked (2) instead of two files, while
            // the single plate gets no count.
            Assert.Equal(new[] { "Frame-Flat 50x5.step", "Frame-Tube 40x40(2).step" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("Exported Frame-Tube 40x40.sldprt (Default) as STEP", File.ReadAllText(Path.Combine(dir, "Frame-Tube 40x40(2).step")).Trim());
            Directory.Delete(dir, true);
        }
    }
}
