/*
 * Tests the SW_API wrappers over the interop host objects. Each test builds a part with a Default
 * and a Long configuration and Default shown, adds it to the host, and reads it back as the active
 * document through the SldWorks wrapper. One test covers custom properties at file level and per
 * configuration; the other covers finding features by name and by type.
 */
using System.IO;
using System.Linq;
using SW_API;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace SW_API.Tests
{
    /// <summary>The wrapper rules the add-in's jobs rest on, through the stand-in host.</summary>
    public class WrapperTests
    {
        /// <summary>
        /// Only used to form document paths; nothing is written there.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "SW_API.Tests");
        readonly Host.SldWorks _host = new Host.SldWorks();
        readonly SldWorks _sw;

        public WrapperTests()
        {
            _sw = new SldWorks(_host, -1);
        }

        Host.PartDoc NewPart(string name)
        {
            var part = new Host.PartDoc(Path.Combine(Dir, name + ".SLDPRT"));
            // Adds a second configuration, then shows Default, so each test starts with two
            // configurations and Default shown.
            part.ConfigurationManager.AddConfiguration("Long", "", "", 0, "", "");
            part.ShowConfiguration2("Default");
            return part;
        }

        [Fact]
        public void CustomPropertiesAtFileAndConfigurationLevel()
        {
            _host.AddDocument(NewPart("Props"));
            var doc = _sw.GetActiveDocument();

            var file = doc.GetCustomPropertyManager();
            // A second AddOrUpdate of the same name replaces the value instead of adding a second
            // entry.
            file.AddOrUpdate("Material", "Steel");
            file.AddOrUpdate("Material", "Aluminium");
            // OnlyIfNew leaves an existing property alone, so Material stays Aluminium.
            doc.AddCustomProperty("Material", CustomInfoType.Text, "Wood", CustomPropertyAddOption.OnlyIfNew);
            // A double value is stored under the Long configuration and read back as the text
            // "1200.5".
            doc.GetCustomPropertyManager("Long").AddOrUpdate("Length", 1200.5);

            Assert.Equal("Aluminium", file.GetValue("Material"));
            Assert.Equal(new[] { "Material" }, file.GetNames());
            Assert.Equal("1200.5", doc.GetCustomPropertyManager("Long").GetValue("Length"));
            // Each configuration has its own property set, so Default does not see Long's Length.
            Assert.Empty(doc.GetCustomPropertyManager("Default").GetNames());
            // A name missing from the file-level set throws KeyNotFoundException rather than
            // returning null.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => file.GetValue("Length"));
        }

        [Fact]
        public void FeaturesFoundByNameAndType()
        {
            var part = _host.AddDocument(NewPart("Features"));
            part.AddFeature("Sketch1", "ProfileFeature");
            var boss = part.AddFeature("Boss-Extrude1", "Extrusion");
            // Sketch2 is added under the boss feature.
            part.AddFeature("Sketch2", "ProfileFeature", boss);
            part.AddFeature("Cut-Extrude1", "Cut");
            var doc = _sw.GetActiveDocument();

            // A feature of type Cut is wrapped as the Cut class.
            Assert.IsType<Cut>(doc.FeatureByName("Cut-Extrude1"));
            Assert.Equal("Extrusion", doc.FeatureByName("Boss-Extrude1").TypeName);
            // An unknown feature name gives null.
            Assert.Null(doc.FeatureByName("Fillet1"));
            // Sketch2 is found even though it sits under the boss, so GetAllFeatures includes
            // nested features.
            Assert.Equal(new[] { "Sketch1", "Sketch2" }, doc.FeatureManager.GetAllFeatures().Where(f => f.TypeName == "ProfileFeature").Select(f => f.Name).OrderBy(n => n));
            Assert.Equal("Extrusion", doc.FeatureManager.GetFeaturesWithSpecialFoldersByType("Extrusion").TypeName);
        }
    }
}
