/*
 * Tests the Bounding Box command, first on a part with two visible bodies and a hidden one, then
 * on an assembly that contains that part. For each box it checks the 3D sketch drawn, by line
 * count and summed line length, and the custom properties holding the sides in the document's
 * length unit. Each run must show only the completion message.
 */
using System.Linq;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>The Bounding Box command on a part and on an assembly.</summary>
    public class BoundingBoxTests
    {
        readonly Host.SldWorks _host = new Host.SldWorks();

        static string Prop(Host.CustomPropertyManager properties, string name)
        {
            // Get5 returns several values through out parameters; only the value text is kept.
            properties.Get5(name, false, out string value, out _, out _);
            return value;
        }

        /// <summary>The 3D sketch of that name: its line count and the sum of their lengths.</summary>
        static (int, double) Sketch(Host.ModelDoc2 doc, string name)
        {
            // A box sketch has 12 lines, one per edge. The summed length is rounded to 9 places so
            // floating-point noise does not break the comparison.
            var sketch = (Host.Sketch)doc.Features.Single(f => f.Name == name);
            return (sketch.Segments.Count, System.Math.Round(sketch.Segments.Sum(s => s.GetLength()), 9));
        }

        [Fact]
        public void BoxesAreDrawnAndTheirSidesWrittenInTheDocumentUnit()
        {
            const string done = "DORDEZA: Bounding Box calculated. X, Y and Z lengths saved to custom properties.";
            var part = new Host.PartDoc("/tmp/box/plate.sldprt");
            // Each array is the body's minimum x, y, z then maximum x, y, z, in metres. A spans
            // 0.1 × 0.2 × 0.3, so its 12 edges sum to 4 × (0.1 + 0.2 + 0.3) = 2.4.
            part.AddBody("A", new[] { 0, 0, 0, 0.1, 0.2, 0.3 });
            part.AddBody("B", new[] { -0.5, 0, 0, 0.5, 0.025, 0.01 });
            // A hidden body gets no box. Otherwise its 2 m extent would enlarge the assembly box
            // checked below.
            part.AddBody("Hidden", new[] { 0, 0, 0, 2.0, 2, 2 }, true, false);
            part.AddFeature("3DBoundingBox(A)", "3DProfileFeature");
            part.ConfigurationManager.AddConfiguration("Long", "", "", 0, "", "");
            _host.AddDocument(part);
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(_host, -1) };

            // A part: each visible body's box, in millimetres, under the active configuration.
            Assert.Equal(done, Assert.Single(FormAnswerer.Run(addin.CalculateBoundingBox)));
            // The existing sketch for A is replaced rather than drawn a second time.
            Assert.Equal(new[] { "3DBoundingBox(A)", "3DBoundingBox(B)" }, part.Features.Select(f => f.Name));
            Assert.Equal((12, 2.4), Sketch(part, "3DBoundingBox(A)"));
            // B spans 1 × 0.025 × 0.01 m, so its edges sum to 4 × 1.035 = 4.14.
            Assert.Equal((12, 4.14), Sketch(part, "3DBoundingBox(B)"));
            var properties = part.Extension["Long"];
            // Part sides are written in millimetres, so 0.1 m becomes "100".
            Assert.Equal("100", Prop(properties, "3D Bounding Box (A) X length"));
            Assert.Equal("100x200x300", Prop(properties, "3D Bounding Box (A) XxYxZ length"));
            Assert.Equal("1000x25x10", Prop(properties, "3D Bounding Box (B) XxYxZ length"));
            // A part's boxes are written per configuration, so nothing goes to file level.
            Assert.Equal(0, part.FileProperties.Count);

            // An assembly in metres with one configuration: the assembly's box, at file level.
            var asm = new Host.AssemblyDoc("/tmp/box/frame.sldasm");
            // The assembly holds the part under its Long configuration.
            asm.AddComponent(part, "Long");
            asm.Extension.SetUserPreferenceInteger(47, 0, (int)SW_API.LengthUnit.METER);
            _host.AddDocument(asm);
            Assert.Equal(done, Assert.Single(FormAnswerer.Run(addin.CalculateBoundingBox)));
            // The assembly box spans x from -0.5 to 0.5 (B), y up to 0.2 and z up to 0.3 (A). Its
            // edges sum to 4 × (1 + 0.2 + 0.3) = 6.
            Assert.Equal((12, 6), Sketch(asm, "3DBoundingBox(frame.sldasm)"));
            // In metres, the same box is written as "1x0.2x0.3".
            Assert.Equal("1x0.2x0.3", Prop(asm.FileProperties, "3D Bounding Box XxYxZ length"));
        }
    }
}
