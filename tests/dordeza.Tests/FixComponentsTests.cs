/*
 * Runs the path beneath the Fix Components command on an assembly with three components: one
 * already fixed, and two that share a part. A rebuild handler records the host state while the
 * helper's block is open. The assertions compare that state with the state after the block ends.
 */
using System.Linq;
using SW_API;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>The Fix Components command.</summary>
    public class FixComponentsTests
    {
        /// <summary>
        /// FixComponents sets WPF's wait cursor, and WPF does not load under Mono: this runs the path below it,
        /// FixAllComponent inside AddinExecutionHelper and then ForceRebuild, as FixComponents does.
        /// </summary>
        [Fact]
        public void EveryComponentEndsFixedAndTheHostSettingsComeBack()
        {
            var host = new Host.SldWorks();
            var asm = new Host.AssemblyDoc("/tmp/fix/frame.sldasm");
            var part = new Host.PartDoc("/tmp/fix/bar.sldprt");
            asm.AddComponent(part, "Default");
            asm.AddComponent(part, "Default").Fixed = true;
            asm.AddComponent(new Host.PartDoc("/tmp/fix/plate.sldprt"), "Default");
            asm.ActiveView.EnableGraphicsUpdate = true;
            asm.FeatureManager.EnableFeatureTree = asm.FeatureManager.EnableFeatureTreeWindow = true;
            host.AddDocument(asm);
            // This array is reassigned on every rebuild notification, so it ends up holding the
            // state seen at the last rebuild inside the block.
            var during = new bool[4];
            asm.FeatureManagerTreeRebuildNotify += () =>
            {
                during = new[] { host.CommandInProgress, asm.ActiveView.EnableGraphicsUpdate, asm.FeatureManager.EnableFeatureTree, asm.FeatureManager.EnableFeatureTreeWindow };
                return 0;
            };
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(host, -1) };

            var model = addin.SWInstance.GetActiveDocument();
            using (new AddinExecutionHelper(addin.SWInstance, model, true, true, true))
            {
                ((AssemblyDocument)model).FixAllComponent();
                addin.ForceRebuild();
            }

            Assert.All(asm.Components, c => Assert.True(c.Fixed));
            // Inside the block a command is in progress, and graphics updates and both feature
            // tree switches are off. After the block all three are back on, and the command flag
            // and the low-resource loading toggle are off.
            Assert.Equal(new[] { true, false, false, false }, during);
            Assert.False(host.CommandInProgress);
            Assert.False(host.GetUserPreferenceToggle((int)UserPreferenceToggle.swLowResourceDrawingLoading));
            Assert.True(asm.ActiveView.EnableGraphicsUpdate && asm.FeatureManager.EnableFeatureTree && asm.FeatureManager.EnableFeatureTreeWindow);
        }
    }
}
