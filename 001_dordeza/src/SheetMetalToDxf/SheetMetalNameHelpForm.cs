using System.Windows.Forms;

namespace dordeza.SheetMetalToDxf
{
    /// <summary>
    /// Lists the placeholders of the sheet metal output name template (SheetMetalExportModel.EvaluateSheetMetalBodyNameTemplate).
    /// </summary>
    public class SheetMetalNameHelpForm : Form
    {
        public SheetMetalNameHelpForm()
        {
            Text = "Output name template";
            ClientSize = new System.Drawing.Size(420, 190);
            // This text only describes the template and changes no behaviour. It has to be kept in
            // step with EvaluateSheetMetalBodyNameTemplate by hand.
            Controls.Add(new TextBox
            {
                Dock = DockStyle.Fill, Multiline = true, ReadOnly = true,
                Text = "[fn] - File name\r\n[cfg] - Configuration name\r\n[smbfn] - Sheet metal body folder name\r\n" +
                       "[smbmn] - Sheet metal body material name\r\n[smbt] - Sheet metal body thickness\r\n" +
                       "[prp:<property name>] - Custom property\r\n[smbprp:<property name>] - Custom property of the cut-list folder\r\n" +
                       "/ or \\ - Subfolder\r\n\r\nExample: SheetMetal-[smbmn]-[smbt]/[fn]-[cfg]-[smbfn]"
            });
        }
    }
}
