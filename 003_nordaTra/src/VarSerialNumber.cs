/*
 * Small fixed-size form with a text box and a button. Clicking the button checks the typed serial
 * online; on success it stores the returned token in serial and closes the form, and on failure it
 * shows the error message and stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace nordaTra
{
    public class VarSerialNumber : Form
    {
        private System.ComponentModel.IContainer components = null;

        private TextBox tbSerial;
        private Label lblSerial;
        private Button btnCheck;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbSerial = new TextBox();
            this.lblSerial = new Label();
            this.btnCheck = new Button();
            this.SuspendLayout();

            this.tbSerial.Location = new Point(89, 12);
            this.tbSerial.Name = "tbSerial";
            this.tbSerial.Size = new Size(409, 20);
            this.tbSerial.TabIndex = 0;

            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new Point(12, 15);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new Size(71, 13);
            this.lblSerial.TabIndex = 1;
            this.lblSerial.Text = "Serial number";

            this.btnCheck.Location = new Point(329, 46);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new Size(169, 23);
            this.btnCheck.TabIndex = 2;
            this.btnCheck.Text = "Check serial";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new EventHandler(this.btnCheck_Click);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(516, 81);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.tbSerial);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "VarSerialNumber";
            this.Text = "Enter serial number";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Stays null unless a check succeeds.
        /// </summary>
        public string serial = null;

        public VarSerialNumber()
        {
            this.InitializeComponent();
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            try
            {
                this.serial = SWLC.checkSELDETORSerial(this.tbSerial.Text);
                this.Close();
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }
    }
}
