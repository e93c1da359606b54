using System.Windows.Forms;

namespace dordeza
{
    /// <summary>
    /// Tells that a newer version is available and where; it shows itself when created (DordeZa.OnIdleNotify).
    /// </summary>
    public class UpdateWarning : Form
    {
        public LinkLabel websiteLl = new LinkLabel { Left = 12, Top = 40, Width = 356 };

        public UpdateWarning(string websiteUrl)
        {
            Text = DordeZa.Product + " update";
            ClientSize = new System.Drawing.Size(380, 72);
            websiteLl.Text = websiteUrl;
            websiteLl.LinkClicked += (s, e) => System.Diagnostics.Process.Start(websiteUrl);
            Controls.AddRange(new Control[] { new Label { Left = 12, Top = 12, Width = 356, Text = "A new version is available:" }, websiteLl });
            Show();
        }
    }
}
