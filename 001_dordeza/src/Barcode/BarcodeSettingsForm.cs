using System;
using System.Linq;
using System.Windows.Forms;
using dordeza.Properties;

namespace dordeza.Barcode
{
    /// <summary>
    /// Edits the barcode rules kept in Settings.BarcodeSettings and encodes the active document with them
    /// (BarcodeModel.EncodeBarcodes).
    /// </summary>
    public class BarcodeSettingsForm : Form
    {
        public ListBox rulesLb = new ListBox { Left = 12, Top = 12, Width = 396, Height = 110 };
        public TextBox fromVariableTb = new TextBox { Left = 12, Top = 130, Width = 140 };
        public ComboBox encoderCb = new ComboBox { Left = 158, Top = 130, Width = 100, DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(BarcodeEncoder)) };
        public TextBox toVariableTb = new TextBox { Left = 264, Top = 130, Width = 144 };
        public Button addBtn = new Button { Left = 12, Top = 160, Width = 90, Text = "Add rule" };
        public Button changeBtn = new Button { Left = 108, Top = 160, Width = 90, Text = "Change rule" };
        public Button removeBtn = new Button { Left = 204, Top = 160, Width = 90, Text = "Remove rule" };
        public Button encodeBtn = new Button { Left = 318, Top = 160, Width = 90, Text = "Encode" };
        private BarcodeModel BarcodeModel;

        public BarcodeSettingsForm(DordeZa userAddin)
        {
            Text = "Barcode Encode";
            ClientSize = new System.Drawing.Size(420, 196);
            Controls.AddRange(new Control[] { rulesLb, fromVariableTb, encoderCb, toVariableTb, addBtn, changeBtn, removeBtn, encodeBtn });
            BarcodeModel = new BarcodeModel(userAddin, this);
            // The saved rules fill the list when the form opens. From then on the list is the
            // working copy until SaveRules writes it back.
            rulesLb.Items.AddRange(BarcodeSettings.fromXml(Settings.Default.BarcodeSettings).Rules.ToArray());

            // A rule is added with whatever the boxes hold, empty text included. Nothing checks
            // for duplicates.
            addBtn.Click += (s, e) => rulesLb.Items.Add(NewRule());
            // A selected rule is shown in the boxes; Change rule puts the boxes' values in its place.
            rulesLb.SelectedIndexChanged += (s, e) =>
            {
                // When the selection is cleared, the boxes keep their last values.
                if (!(rulesLb.SelectedItem is BarcodeEncoderRuleModel rule)) return;
                fromVariableTb.Text = rule.FromVariable;
                encoderCb.SelectedItem = rule.BarcodeEncoderType;
                toVariableTb.Text = rule.ToVariable;
            };
            // Change rule does nothing when no rule is selected.
            changeBtn.Click += (s, e) => { if (rulesLb.SelectedIndex >= 0) rulesLb.Items[rulesLb.SelectedIndex] = NewRule(); };
            removeBtn.Click += (s, e) => rulesLb.Items.Remove(rulesLb.SelectedItem);
            // The model reads the rules from the settings, so they are saved first.
            encodeBtn.Click += (s, e) => { SaveRules(); BarcodeModel.EncodeBarcodes(); };
            // Closing the form saves too, so edits are kept even when Encode was never pressed.
            FormClosed += (s, e) => SaveRules();
        }

        private BarcodeEncoderRuleModel NewRule()
        {
            // The drop-down list is bound to BarcodeEncoder values, so its selected item casts to
            // that enum.
            return new BarcodeEncoderRuleModel { FromVariable = fromVariableTb.Text, BarcodeEncoderType = (BarcodeEncoder)encoderCb.SelectedItem, ToVariable = toVariableTb.Text };
        }

        private void SaveRules()
        {
            // The cast expects every list item to be a BarcodeEncoderRuleModel, since only the
            // saved rules and NewRule fill the list.
            var settings = new BarcodeSettings { Rules = rulesLb.Items.Cast<BarcodeEncoderRuleModel>().ToList() };
            Settings.Default.BarcodeSettings = settings.toXml();
            Settings.Default.Save();
        }
    }
}
