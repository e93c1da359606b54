using System.Windows.Forms;

namespace dordeza
{
    /// <summary>
    /// The add-in's name, version and maker, and the update or subscription warning when there is one.
    /// </summary>
    public class About : Form
    {
        public Label infoLb = new Label { Left = 12, Top = 12, Width = 356, Height = 100 };

        public About(DordeZa userAddin)
        {
            Text = "About " + DordeZa.Product;
            ClientSize = new System.Drawing.Size(380, 150);
            infoLb.Text = $"{DordeZa.Product} {DordeZa.Version}\r\n{DordeZa.CompanyShort}";
            // Each warning is added only when the add-in flags it. Without either, the label shows
            // just the product, version and maker.
            if (userAddin.HasUpdateWarning)
                infoLb.Text += $"\r\n\r\nVersion {userAddin.AppUpdateInfo.LatestVersion} is available: {userAddin.AppUpdateInfo.WebsiteUrl}";
            if (userAddin.HasExpireWarning)
                infoLb.Text += $"\r\n\r\nThe subscription expires on {userAddin.SubscriptionExpireDate.ToShortDateString()}.";
            var okBtn = new Button { Left = 288, Top = 116, Width = 80, Text = "OK", DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { infoLb, okBtn });
            // Enter presses OK, which closes the dialog with DialogResult.OK.
            AcceptButton = okBtn;
        }
    }
}
