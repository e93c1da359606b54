using System;
using System.Windows.Forms;

namespace dordeza.DxfToBody
{
    /// <summary>
    /// Asks for a DXF file or folder, the thickness (mm) and the sketch plane, and runs DxfToBodyModel.
    /// </summary>
    public class DxfToBodyForm : Form
    {
        public TextBox inputDxfPathTb = new TextBox { Left = 12, Top = 12, Width = 300 };
        /// <summary>
        /// Thickness is in mm, from 0 to 10000 with two decimals; the NumericUpDown minimum stays
        /// at its default of 0.
        /// </summary>
        public NumericUpDown thicknessNumTb = new NumericUpDown { Left = 12, Top = 42, Width = 100, DecimalPlaces = 2, Maximum = 10000, Value = 1 };
        public ComboBox sketchPlaneTb = new ComboBox { Left = 120, Top = 42, Width = 192, DropDownStyle = ComboBoxStyle.DropDownList };
        public Button runBtn = new Button { Left = 318, Top = 40, Width = 90, Text = "Extrude" };
        public TextBox progressTb = new TextBox { Left = 12, Top = 72, Width = 396, Height = 120, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private DxfToBodyModel DxfToBodyModel;

        public DxfToBodyForm(DordeZa userAddin)
        {
            Text = "DXF To Body";
            ClientSize = new System.Drawing.Size(420, 204);
            sketchPlaneTb.Items.AddRange(new object[] { "Front Plane", "Top Plane", "Right Plane" });
            // The first plane is preselected so a plane is already chosen when Extrude is pressed.
            sketchPlaneTb.SelectedIndex = 0;
            var browseBtn = new Button { Left = 318, Top = 10, Width = 90, Text = "Browse..." };
            browseBtn.Click += (s, e) =>
            {
                // The dialog picks only a single file; a folder path has to be typed into the box.
                using (var fd = new OpenFileDialog { Filter = "DXF files (*.dxf)|*.dxf" })
                    if (fd.ShowDialog() == DialogResult.OK)
                        inputDxfPathTb.Text = fd.FileName;
            };
            Controls.AddRange(new Control[] { inputDxfPathTb, browseBtn, thicknessNumTb, sketchPlaneTb, runBtn, progressTb });
            DxfToBodyModel = new DxfToBodyModel(userAddin, this);
            runBtn.Click += (s, e) => DxfToBodyModel.RunExtrudeDxf();
        }

        public void AddProgressText(string text, bool prependTimestamp = true)
        {
            if (prependTimestamp)
                text = $"{DateTime.Now.ToString("HH:mm:ss")} - {text}";
            progressTb.AppendText(text + Environment.NewLine);
            // DoEvents lets the box repaint between steps while a run holds the UI thread.
            Application.DoEvents();
        }
    }
}
