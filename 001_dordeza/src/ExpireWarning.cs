using System;
using System.Windows.Forms;

namespace dordeza
{
    /// <summary>
    /// Tells when the subscription expires; it shows itself when created (DordeZa.OnIdleNotify).
    /// </summary>
    public class ExpireWarning : Form
    {
        public ExpireWarning(DateTime expireDate)
        {
            Text = DordeZa.Product + " subscription";
            ClientSize = new System.Drawing.Size(380, 44);
            Controls.Add(new Label { Left = 12, Top = 12, Width = 356, Text = "The subscription expires on " + expireDate.ToShortDateString() + "." });
            Show();
        }
    }
}
