using dordeza.AdvancedExport;
using Xunit;

namespace dordeza.Tests
{
    /// <summary>
    /// Advanced Export's option sets, which its window keeps in the settings and the exporter reads (the window itself
    /// is WPF and does not run here).
    /// </summary>
    public class AdvancedExportTests
    {
        [Fact]
        public void OptionsSayWhetherAModelIsExportedAndComeBackFromTheSettings()
        {
            // A model is opened only when one of its type's formats is on; eDrawings and part copies belong to assemblies.
            Assert.False(new AdvancedExportOptions_PartDoc { ExportReferencedDrawings = true, PDF3DDir = "3D PDF" }.HasAnyExport());
            Assert.True(new AdvancedExportOptions_PartDoc { EPRT = true }.HasAnyExport());
            Assert.True(new AdvancedExportOptions_AssemDoc { SLDPRT = true }.HasAnyExport());
            Assert.False(new AdvancedExportOptions_DrawingDoc { SearchReferencedDocuments = true }.HasAnyExport());

            var stored = new AdvancedExportOptions_DrawingDoc { RootExportDir = "/tmp/export", DXF = true, DXFDir = "DXF", ExportSheetAsSingleFile = true }.SerializeOptions();
            var read = AdvancedExportOptions_DrawingDoc.DeserializeOptions(stored);
            Assert.Equal(("/tmp/export", true, "DXF", true, false), (read.RootExportDir, read.DXF, read.DXFDir, read.ExportSheetAsSingleFile, read.PDF));
            // Nothing stored yet: the window keeps its defaults.
            Assert.Null(AdvancedExportOptions_AssemDoc.DeserializeOptions(""));
        }
    }
}
