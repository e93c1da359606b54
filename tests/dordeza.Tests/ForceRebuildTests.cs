/*
 * Counts each document's rebuild notifications to check that Force Rebuild rebuilds the assembly
 * twice but its part only once.
 */
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>The Force Rebuild command.</summary>
    public class ForceRebuildTests
    {
        [Fact]
        public void TheDocumentIsRebuiltTopLevelThenWhole()
        {
            var host = new Host.SldWorks();
            var part = new Host.PartDoc("/tmp/rebuild/pin.sldprt");
            var asm = new Host.AssemblyDoc("/tmp/rebuild/hinge.sldasm");
            asm.AddComponent(part, "Default");
            host.AddDocument(asm);
            int asmRebuilds = 0, partRebuilds = 0;
            // Each handler returns the new count; only the counters are checked.
            asm.FeatureManagerTreeRebuildNotify += () => ++asmRebuilds;
            part.FeatureManagerTreeRebuildNotify += () => ++partRebuilds;

            new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) }.ForceRebuild();

            // Only the whole rebuild reaches the components.
            Assert.Equal((2, 1), (asmRebuilds, partRebuilds));
        }
    }
}
