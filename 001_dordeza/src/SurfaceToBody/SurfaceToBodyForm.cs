using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SW_API;
using SW_API.Options;

namespace dordeza.SurfaceToBody
{
    /// <summary>
    /// Asks how far to extend and how thick to make the selected faces (mm), and runs SurfaceToBodyModel.
    /// </summary>
    public class SurfaceToBodyForm : Form
    {
        /// <summary>
        /// Both sizes are in mm, from 0 to 10000 with two decimals; zero is accepted.
        /// </summary>
        public NumericUpDown extendByNum = new NumericUpDown { Left = 120, Top = 12, Width = 100, DecimalPlaces = 2, Maximum = 10000, Value = 10 };
        public NumericUpDown thickenByNum = new NumericUpDown { Left = 120, Top = 42, Width = 100, DecimalPlaces = 2, Maximum = 10000, Value = 5 };
        public ComboBox thickenTypeCb = new ComboBox { Left = 120, Top = 72, Width = 150, DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(ThickenThicknessType)) };
        public Button runBtn = new Button { Left = 120, Top = 102, Width = 100, Text = "Create body" };

        public SurfaceToBodyForm(ModelDocument doc, List<Face> selectedFaces)
        {
            Text = "Surface To Body";
            ClientSize = new System.Drawing.Size(290, 136);
            Controls.AddRange(new Control[] {
                new Label { Left = 12, Top = 15, Width = 100, Text = "Extend by (mm)" }, extendByNum,
                new Label { Left = 12, Top = 45, Width = 100, Text = "Thickness (mm)" }, thickenByNum,
                new Label { Left = 12, Top = 75, Width = 100, Text = "Direction" }, thickenTypeCb, runBtn });
            // The model works in metres.
            runBtn.Click += (s, e) =>
            {
                // mm are converted to metres: 10 mm becomes 0.01. A new model is made on each
                // click, using the faces passed when the form opened.
                new SurfaceToBodyModel(doc, (double)extendByNum.Value * 0.001, (double)thickenByNum.Value * 0.001, (ThickenThicknessType)thickenTypeCb.SelectedItem, selectedFaces).RunSurfaceToBody();
                // The form closes after one run, so another run needs a new form with a new face
                // list.
                Close();
            };
        }
    }
}
