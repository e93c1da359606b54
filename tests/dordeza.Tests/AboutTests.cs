using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>The About command and the update and expiry warnings shown when the host is idle.</summary>
    public class AboutTests
    {
        readonly Host.SldWorks _host = new Host.SldWorks();
        readonly DordeZa _addin;

        public AboutTests()
        {
            _addin = new DordeZa { SWInstance = new SW_API.SldWorks(_host, -1) };
            // What the connection's update and licence checks found (they are not passed here).
            Set("HasUpdateWarning", true);
            Set("AppUpdateInfo", new nordaTra.ApplicationUpdate { LatestVersion = "2.0.0.0", WebsiteUrl = "https://dordeza.example/download" });
            Set("HasExpireWarning", true);
            Set("SubscriptionExpireDate", new DateTime(2031, 5, 4));
        }

        void Set(string field, object value) => typeof(DordeZa).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_addin, value);

        [Fact]
        public void AboutShowsTheVersionAndTheUpdate()
        {
            string text = null;
            FormAnswerer.Run(_addin.ShowAboutForm, f => { text = (f as About)?.infoLb.Text ?? text; f.Close(); });

            Assert.StartsWith("DORDEZA 1.0.0.0\r\nSELDETOR", text);
            Assert.Contains("Version 2.0.0.0 is available: https://dordeza.example/download", text);
            Assert.Contains(new DateTime(2031, 5, 4).ToShortDateString(), text);
        }

        [Fact]
        public void TheIdleNotificationShowsEachWarningOnce()
        {
            // ConnectToSolidWorks registers the handler after the licence check; here it is registered the same way.
            _addin.SWInstance.registerIdleNotifyEventHandler((Func<int>)Delegate.CreateDelegate(typeof(Func<int>), _addin, "OnIdleNotify"));

            _host.RaiseIdle();
            _host.RaiseIdle();
            var shown = Application.OpenForms.Cast<Form>().ToList();
            shown.ForEach(f => f.Close());

            Assert.Equal(new[] { "DORDEZA update", "DORDEZA subscription" }, shown.Select(f => f.Text));
            Assert.Equal("https://dordeza.example/download", shown.OfType<UpdateWarning>().Single().websiteLl.Text);
        }
    }
}
