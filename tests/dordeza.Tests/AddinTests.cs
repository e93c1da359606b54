/*
 * Tests the add-in inside the interop host objects. It covers connecting through the proxy, the
 * command group and tabs built by PrepareCommandManager, and command enable states that follow the
 * active document's type. It also covers the COM registration methods, which write and then remove
 * the add-in's registry keys. FormAnswerer.Run runs an action and returns the windows it showed.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>The add-in's start in the stand-in host, its commands and its registration.</summary>
    public class AddinTests
    {
        readonly Host.SldWorks _host = new Host.SldWorks();

        [Fact]
        public void ConnectingIsRefusedByTheLicenceCheckAndBuildsNoCommands()
        {
            // Connecting needs the host's serial from the registry. Without it, the licence check
            // refuses the connection before any integration or command is built.
            var proxy = new DordeZaProxy();
            // Starts as true, so the assertion shows that ConnectToSW itself returned false.
            bool connected = true;
            var windows = FormAnswerer.Run(() => connected = proxy.ConnectToSW(_host, 5));
            Assert.Null(proxy.AddinIntegration);
            proxy.DisconnectFromSW();

            Assert.False(connected);
            Assert.Equal("Error: Failed to find SolidWorks serial from registry!", Assert.Single(windows));
            // The same cookie, 5, is asked for, and no group or tab was made under it.
            Assert.Empty(_host.GetCommandManager(5).Groups);
            Assert.Empty(_host.GetCommandManager(5).Tabs);
        }

        [Fact]
        public void CommandsRunWhenTheHostCallsBackAndFollowTheActiveDocumentType()
        {
            var part = _host.AddDocument(new Host.PartDoc());
            int rebuilds = 0;
            // Counts each rebuild notification the part raises.
            part.FeatureManagerTreeRebuildNotify += () => ++rebuilds;
            var addin = new DordeZa { SWInstance = new SW_API.SldWorks(_host, 3) };
            // Ties the host's command callbacks to this add-in under cookie 3, the cookie the
            // command manager is read with below.
            _host.SetAddinCallbackInfo2(0, addin, 3);
            addin.PrepareCommandManager();

            var manager = _host.GetCommandManager(3);
            var commands = Assert.Single(manager.Groups).Commands;
            Host.Command Button(string name) => commands.Single(c => c.Name == name);
            // One group of 15 commands is spread over 3 tabs.
            Assert.Equal(15, commands.Count);
            Assert.Equal(3, manager.Tabs.Count);

            Button("ForceRebuild").Click();
            // One click of ForceRebuild raises two rebuild notifications.
            Assert.Equal(2, rebuilds);
            // Enable states are read back as 1 or 0. Adding a document makes it the active one, so
            // each addition changes the states below.
            Assert.Equal(1, Button("ForceRebuild").EnableState());
            Assert.Equal(0, Button("FixComponents").EnableState());
            _host.AddDocument(new Host.AssemblyDoc());
            // FixComponents is enabled only once an assembly is active.
            Assert.Equal(1, Button("FixComponents").EnableState());
            _host.AddDocument(new Host.DrawingDoc());
            // With a drawing active, ForceRebuild is disabled but About stays enabled.
            Assert.Equal(0, Button("ForceRebuild").EnableState());
            Assert.Equal(1, Button("About").EnableState());

            // Disposing removes the group and every tab from the command manager.
            addin.Dispose();
            Assert.Empty(manager.Groups);
            Assert.Empty(manager.Tabs);
        }

        [Fact]
        public void RegisteringWritesTheAddinKeysAndUnregisteringRemovesThem()
        {
            // The "B" format puts braces round the GUID, as the registry key names need.
            var guid = typeof(DordeZaProxy).GUID.ToString("B");
            string[] keys = { $@"SOFTWARE\SolidWorks\AddIns\{guid}", $@"SOFTWARE\CAMWorksSolids2025\SOLIDWORKS 2025\AddIns\{guid}" };
            string startup = $@"Software\SolidWorks\AddInsStartup\{guid}";
            // What the installer runs: the methods marked for COM registration.
            void Run(Type attribute) => typeof(DordeZaProxy).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.IsDefined(attribute)).Invoke(null, new object[] { typeof(DordeZaProxy) });

            // Reflection finds the single static non-public method with the attribute and invokes
            // it with the proxy's type, as the installer's COM registration does.
            Run(typeof(ComRegisterFunctionAttribute));
            // Both machine-wide add-in keys get the same Title value.
            foreach (var key in keys)
                using (var k = Registry.LocalMachine.OpenSubKey(key))
                    Assert.Equal("DORDEZA", k.GetValue("Title"));
            using (var k = Registry.CurrentUser.OpenSubKey(startup))
                Assert.Equal(1, k.GetValue(null));

            // Unregistering deletes both machine keys and the per-user startup key.
            Run(typeof(ComUnregisterFunctionAttribute));
            Assert.All(keys, key => Assert.Null(Registry.LocalMachine.OpenSubKey(key)));
            Assert.Null(Registry.CurrentUser.OpenSubKey(startup));
        }
    }
}
