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
            file.AddOrUpdate("Material", "Steel");
            file.AddOrUpdate("Material", "Aluminium");
            doc.AddCustomProperty("Material", CustomInfoType.Text, "Wood", CustomPropertyAddOption.OnlyIfNew);
            doc.GetCustomPropertyManager("Long").AddOrUpdate("Length", 1200.5);

            Assert.Equal("Aluminium", file.GetValue("Material"));
            Assert.Equal(new[] { "Material" }, file.GetNames());
            Assert.Equal("1200.5", doc.GetCustomPropertyManager("Long").GetValue("Length"));
            Assert.Empty(doc.GetCustomPropertyManager("Default").GetNames());
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => file.GetValue("Length"));
        }

        [Fact]
        public void FeaturesFoundByNameAndType()
        {
            var part = _host.AddDocument(NewPart("Features"));
            part.AddFeature("Sketch1", "ProfileFeature");
            var boss = part.AddFeature("Boss-Extrude1", "Extrusion");
            part.AddFeature("Sketch2", "ProfileFeature", boss);
            part.AddFeature("Cut-Extrude1", "Cut");
            var doc = _sw.GetActiveDocument();

            Assert.IsType<Cut>(doc.FeatureByName("Cut-Extrude1"));
            Assert.Equal("Extrusion", doc.FeatureByName("Boss-Extrude1").TypeName);
            Assert.Null(doc.FeatureByName("Fillet1"));
            Assert.Equal(new[] { "Sketch1", "Sketch2" }, doc.FeatureManager.GetAllFeatures().Where(f => f.TypeName == "ProfileFeature").Select(f => f.Name).OrderBy(n => n));
            Assert.Equal("Extrusion", doc.FeatureManager.GetFeaturesWithSpecialFoldersByType("Extrusion").TypeName);
        }

        [Fact]
        public void BodyBoxesAndVisibility()
        {
            var part = _host.AddDocument(NewPart("Bodies"));
            part.AddBody("Plate", new[] { 0, 0, 0, 0.1, 0.2, 0.01 });
            part.AddBody("Hidden", new[] { 0, 0, 0, 1.0, 1, 1 }, visible: false);
            part.AddBody("Skin", new[] { 0, 0, 0, 0.5, 0.5, 0 }, solid: false);
            var doc = (PartDocument)_sw.GetActiveDocument();

            var visible = doc.GetAllVisibleBodies();
            Assert.Equal(new[] { "Plate", "Skin" }, visible.Select(b => b.Name));
            Assert.Equal(new[] { 0, 0, 0, 0.1, 0.2, 0.01 }, visible[0].BodyBox);
            Assert.Equal(new[] { "Plate", "Hidden" }, doc.GetAllSolidBodies().Select(b => b.Name));
        }

        [Fact]
        public void SketchPointsAndLineLengths()
        {
            _host.AddDocument(NewPart("Sketch"));
            var doc = _sw.GetActiveDocument();
            var sketches = doc.SketchManager;

            var sketch = sketches.Create3DSketch();
            var p = sketches.CreatePoint(0.3, 0.4, 0.5);
            var line = sketches.CreateLine(0, 0, 0, 0.3, 0.4, 0, false);

            Assert.True(sketch.Is3D);
            Assert.Equal(new[] { 0.3, 0.4, 0.5 }, new[] { p.X, p.Y, p.Z });
            Assert.Equal(0.5, line.Length, 9);
            Assert.Equal(0.3, line.EndGlobalPoint.X, 9);
        }

        [Fact]
        public void ConfigurationsAndTheActiveOne()
        {
            _host.AddDocument(NewPart("Configs"));
            var doc = _sw.GetActiveDocument();

            Assert.Equal(new[] { "Default", "Long" }, doc.GetConfigurationNames());
            Assert.Equal("Default", doc.ActiveConfigurationName());
            Assert.True(doc.ShowConfiguration("Long"));
            Assert.Equal("Long", doc.ConfigurationManager.ActiveConfiguration.Name);
            Assert.Equal("Long", doc.GetActiveConfiguration().Name);
        }

        [Fact]
        public void ComponentsOfAnAssembly()
        {
            var bolt = NewPart("Bolt");
            var plate = NewPart("Plate");
            var sub = new Host.AssemblyDoc(Path.Combine(Dir, "Sub.SLDASM"));
            var asm = new Host.AssemblyDoc(Path.Combine(Dir, "Top.SLDASM"));
            var subComp = asm.AddComponent(sub, "Default");
            asm.AddComponent(bolt, "Default", subComp);
            asm.AddComponent(bolt, "Long");
            asm.AddComponent(bolt, "Long");
            asm.AddComponent(plate, "Default").Visible = 0;
            _host.AddDocument(asm);
            var doc = (AssemblyDocument)_sw.GetActiveDocument();

            Assert.Equal(4, doc.GetComponentList(false, subAsm: false).Count());
            Assert.Equal(5, doc.GetComponentList(false, subAsm: true).Count());
            Assert.Equal(new[] { "Sub-1", "Bolt-1", "Bolt-2" }, doc.GetComponentList(true, false).Select(c => c.Name));
            var unique = doc.GetUniqueComponents(false, true);
            Assert.Equal(new[] { "Sub|Default", "Bolt|Default", "Bolt|Long", "Plate|Default" }, unique.Select(c => Path.GetFileNameWithoutExtension(c.ModelDocument.PathName) + "|" + c.ReferencedConfiguration));
            Assert.IsType<PartDocument>(unique[1].ModelDocument);
        }
    }
}
