/*
 * Runs the sheet metal export window twice over a part with two sheet metal bodies, each in its
 * own cut list folder with a Description. The timer callback fills the window and clicks export,
 * answers Yes to each overwrite prompt, and closes the completion box, which marks that run as
 * finished. The runs counter rises before each click and finished catches up when the box closes,
 * so the window is touched only between runs. The checks count the completion boxes and the files
 * left after the second run.
 */
using System.IO;
using System.Windows.Forms;
using dordeza.SheetMetalToDxf;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>Sheet Metal Export through its command and window, on a part built in the stand-in host.</summary>
    public class SheetMetalExportTests
    {
        [Fact]
        public void EachSheetMetalBodyGivesOneFileNamedByTheTemplateAndASecondRunReplacesThemWithItsOwnOptions()
        {
            // The folder is not created here; CreateDirectory on outDir below creates it together
            // with this parent.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var part = new Host.PartDoc(Path.Combine(dir, "Plate.SLDPRT"));
            part.ConfigurationManager.AddConfiguration("Long", "", "", 0, "Default", "");
            part.SetMaterialPropertyName2("", "", "Steel");
            foreach (var (n, thickness, description) in new[] { (1, 0.002, "Bracket"), (2, 0.0015, "Cover") })
            {
                var body = part.AddBody("Body" + n, new double[6]);
                // The thicknesses of 0.002 m and 0.0015 m appear as 2 and 1.5 in the expected file
                // names.
                body.Features.Add(part.AddFeature(new Host.Feature { Name = "Sheet-Metal" + n, TypeName = "SheetMetal", Definition = new Host.SheetMetalFeatureData { Thickness = thickness } }));
                body.Features.Add(part.AddFeature("Flat-Pattern" + n, "FlatPattern"));
                part.AddCutListFolder("Cut-List-Item" + n, (int)SW_API.BodyFolderType.SolidBodyFolder, (int)SW_API.CutListType.SheetMetalCutlist, body)
                    .CustomPropertyManager.Add3("Description", 30, description, 1);
            }
            var host = new Host.SldWorks();
            host.AddDocument(part);
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) };

            var outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(outDir);
            int runs = 0, finished = 0;
            var seen = FormAnswerer.Run(addin.PrepareSheetMetalExport, f =>
            {
                if (f is SheetMetalExportForm form)
                {
                    // Each export ends with a message box; the window runs again, then is closed, on a later tick once the box is gone.
                    if (runs > finished)
                        return;
                    if (runs == 2)
                    {
                        form.Close();
                        return;
                    }
                    Control C(string name) => form.Controls[name];
                    ((CheckBox)C("relativeDirCb")).Checked = false;
                    C("outputDirTb").Text = outDir;
                    C("outputNameTb").Text = "[fn]/[smbprp:Description]-[smbmn]-[smbt]";
                    ((ComboBox)C("exportToCb")).SelectedItem = SheetMetalExportTo.DXF;
                    // The first run also exports the bounding box, the second into the same folder bend lines only.
                    var options = (CheckedListBox)C("dxfOptsListBox");
                    for (int i = 0; i < options.Items.Count; i++)
                        options.SetItemChecked(i, i == 1 || i == 5 && runs == 0);
                    for (int i = 0; i < form.configsClb.Items.Count; i++)
                        form.configsClb.SetItemChecked(i, true);
                    // This is counted before the click because the click blocks while its message
                    // boxes are open, and the ticks that fire meanwhile must see a run in
                    // progress.
                    runs++;
                    ((Button)C("runExportBtn")).PerformClick();
                }
                else if (FormAnswerer.MessageText(f).EndsWith("already exists. Overwrite?"))
                    f.DialogResult = DialogResult.Yes;
                else
                {
                    f.Close();
                    finished = runs;
                }
            });

            // A body of the same name in both configurations is exported once and counted.
            Assert.Equal(2, seen.FindAll(s => s == "SELDETOR Tools: Sheet Metal Export complete!").Count);
            string Exported(string name) => File.ReadAllText(Path.Combine(outDir, "Plate", name + ".dxf")).Trim();
            // There are only two files because the second run wrote the same names, and its Yes
            // answers let it overwrite the first run's files.
            Assert.Equal(2, Directory.GetFiles(outDir, "*", SearchOption.AllDirectories).Length);
            Assert.Equal("Exported flat pattern Flat-Pattern1 of Plate.SLDPRT (Default) as DXF, options 5", Exported("Bracket-Steel-2(2)"));
            Assert.Equal("Exported flat pattern Flat-Pattern2 of Plate.SLDPRT (Default) as DXF, options 5", Exported("Cover-Steel-1.5(2)"));
            Directory.Delete(dir, true);
        }
    }
}
