using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using dordeza.Barcode;
using SolidWorks.Interop.swconst;
using Xunit;
using Host = SolidWorks.Interop.sldworks;

namespace dordeza.Tests
{
    /// <summary>Barcode Encode: its settings window, the rules it keeps and the Code 128 text it writes.</summary>
    [Collection("Barcode")]
    public class BarcodeTests
    {
        readonly Host.SldWorks _host = new Host.SldWorks();
        readonly Host.PartDoc _doc = new Host.PartDoc("/parts/Bracket.SLDPRT");

        public BarcodeTests()
        {
            // Adds a configuration beside Default, so the encoding has three property sets to
            // write: the file level (empty name) and two configurations.
            _doc.ConfigurationManager.AddConfiguration("Second", "", "", 0, "Default", "");
            _host.AddDocument(_doc);
            Set("", "PartNo", "AB");
            Set("Default", "PartNo", "1234");
            Set("Second", "PartNo", "12345");
        }

        /// <summary>
        /// The delete-and-add option replaces any earlier value, so repeated Set calls leave a
        /// single property.
        /// </summary>
        void Set(string config, string name, string value) => _doc.Extension[config].Add3(name, (int)swCustomInfoType_e.swCustomInfoText, value, (int)swCustomPropertyAddOption_e.swCustomPropertyDeleteAndAdd);

        string Get(string config, string name)
        {
            _doc.Extension[config].Get5(name, false, out var value, out _, out _);
            return value;
        }

        /// <summary>Runs the command; the user edits the window's rules as given, encodes (or just looks) and closes it.</summary>
        List<string> RunCommand(Action<BarcodeSettingsForm> edit, bool encode = true)
        {
            // The timer offers the settings window on every tick while it stays open, and answered
            // keeps the edits from being posted more than once.
            bool answered = false;
            return FormAnswerer.Run(() => new DordeZa { SWInstance = new SW_API.SldWorks(_host, -1) }.OpenBarcodeForm(), f =>
            {
                // Any other window, such as the message box the encoding shows, is closed, but its
                // title and text still reach the returned list.
                if (!(f is BarcodeSettingsForm form)) { f.Close(); return; }
                if (answered) return;
                answered = true;
                // Posted, so that the timer, free again, answers the message box the encoding shows.
                form.BeginInvoke((Action)(() =>
                {
                    edit(form);
                    if (encode) form.encodeBtn.PerformClick();
                    form.Close();
                }));
            });
        }

        static void Rule(BarcodeSettingsForm form, string from, string to, Button button)
        {
            form.fromVariableTb.Text = from;
            form.toVariableTb.Text = to;
            button.PerformClick();
        }

        static void RemoveAll(BarcodeSettingsForm form)
        {
            // Clears the rules kept from earlier runs, since the settings persist; selecting the
            // first item each time gives the remove button a target.
            while (form.rulesLb.Items.Count > 0)
            {
                form.rulesLb.SelectedIndex = 0;
                form.removeBtn.PerformClick();
            }
        }

        [Fact]
        public void EncodeWritesCode128OfTheFromPropertyAtFileLevelAndInEachConfigurationAndKeepsTheRules()
        {
            // Ends with one rule: the first is added with a wrong target and then changed in
            // place, and the second is added and then removed.
            var windows = RunCommand(form =>
            {
                RemoveAll(form);
                Rule(form, "PartNo", "Wrong", form.addBtn);
                Rule(form, "Drawing", "Other", form.addBtn);
                form.rulesLb.SelectedIndex = 0;
                Rule(form, "PartNo", "Barcode", form.changeBtn);
                form.rulesLb.SelectedIndex = 1;
                form.removeBtn.PerformClick();
            });

            Assert.Contains("Info: Processed OK.", windows);
            // Each place is encoded from its own PartNo, so the three values differ.
            Assert.Equal("ÌABÊÎ", Get("", "Barcode"));
            Assert.Equal("Í,BrÎ", Get("Default", "Barcode"));
            Assert.Equal("Ì1Ç7MUÎ", Get("Second", "Barcode"));
            // Second holds only PartNo and Barcode, so neither the replaced target nor the removed
            // rule left a property behind.
            Assert.Equal(new[] { "PartNo", "Barcode" }, (string[])_doc.Extension["Second"].GetNames());

            // The next window shows the rules kept in the settings.
            var kept = new List<string>();
            RunCommand(form => kept.AddRange(form.rulesLb.Items.Cast<object>().Select(r => r.ToString())), encode: false);
            Assert.Equal("PartNo->Code128->Barcode", Assert.Single(kept));
        }
    }

    /// <summary>The barcode window tests share the user settings and the open forms: they run alone.</summary>
    [CollectionDefinition("Barcode", DisableParallelization = true)]
    public class BarcodeCollection { }
}
