using System.Windows.Forms;

namespace dordeza.WeldmentToStep
{
    /// <summary>
    /// Lists the placeholders of the weldment output name template (WeldmentExportModel.EvaluateWeldmentBodyNameTemplate).
    /// </summary>
    public class WeldmentNameHelpForm : Form
    {
        public WeldmentNameHelpForm()
        {
            Text = "Output name template";
            ClientSize = new System.Drawing.Size(420, 170);
            // This text only describes the template and changes no behaviour. It has to be kept in
            // step with EvaluateWeldmentBodyNameTemplate by hand.
            Controls.Add(new TextBox
            {
                Dock = DockStyle.Fill, Multiline = true, ReadOnly = true,
                Text = "[fn] - File name\r\n[cfg] - Configuration name\r\n[wbfn] - Weldment body folder name\r\n" +
                       "[wbmn] - Weldment body material name\r\n[prp:<property name>] - Custom property\r\n" +
                       "[wldprp:<property name>] - Custom property of the cut-list folder\r\n/ or \\ - Subfolder\r\n\r\n" +
                       "Example: Weldments-[wbmn]/[fn]-[cfg]-[wbfn]"
            });
        }
    }
}
