namespace dordeza.XmlCamera
{
    partial class XmlCameraForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressTb = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cameraNamesClb = new System.Windows.Forms.CheckedListBox();
            this.writeToXmlBtn = new System.Windows.Forms.Button();
            this.selectAllCb = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.browseDirButton = new System.Windows.Forms.Button();
            this.inputXmlTb = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.importXmlCamerasBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressTb
            // 
            this.progressTb.BackColor = System.Drawing.SystemColors.Window;
            this.progressTb.Location = new System.Drawing.Point(12, 254);
            this.progressTb.Multiline = true;
            this.progressTb.Name = "progressTb";
            this.progressTb.ReadOnly = true;
            this.progressTb.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.progressTb.Size = new System.Drawing.Size(400, 99);
            this.progressTb.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 238);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Status log:";
            // 
            // cameraNamesClb
            // 
            this.cameraNamesClb.CheckOnClick = true;
            this.cameraNamesClb.FormattingEnabled = true;
            this.cameraNamesClb.Location = new System.Drawing.Point(12, 27);
            this.cameraNamesClb.Name = "cameraNamesClb";
            this.cameraNamesClb.ScrollAlwaysVisible = true;
            this.cameraNamesClb.Size = new System.Drawing.Size(306, 109);
            this.cameraNamesClb.TabIndex = 28;
            // 
            // writeToXmlBtn
            // 
            this.writeToXmlBtn.Location = new System.Drawing.Point(322, 27);
            this.writeToXmlBtn.Name = "writeToXmlBtn";
            this.writeToXmlBtn.Size = new System.Drawing.Size(90, 34);
            this.writeToXmlBtn.TabIndex = 31;
            this.writeToXmlBtn.Text = "Write to XML";
            this.writeToXmlBtn.UseVisualStyleBackColor = true;
            this.writeToXmlBtn.Click += new System.EventHandler(this.writeToXmlBtn_Click);
            // 
            // selectAllCb
            // 
            this.selectAllCb.AutoSize = true;
            this.selectAllCb.Location = new System.Drawing.Point(142, 9);
            this.selectAllCb.Name = "selectAllCb";
            this.selectAllCb.Size = new System.Drawing.Size(70, 17);
            this.selectAllCb.TabIndex = 30;
            this.selectAllCb.Text = "Select All";
            this.selectAllCb.UseVisualStyleBackColor = true;
            this.selectAllCb.CheckedChanged += new System.EventHandler(this.selectAllCb_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Select cameras to export:";
            // 
            // browseDirButton
            // 
            this.browseDirButton.Location = new System.Drawing.Point(322, 164);
            this.browseDirButton.Name = "browseDirButton";
            this.browseDirButton.Size = new System.Drawing.Size(90, 23);
            this.browseDirButton.TabIndex = 35;
            this.browseDirButton.Text = "Browse...";
            this.browseDirButton.UseVisualStyleBackColor = true;
            this.browseDirButton.Click += new System.EventHandler(this.browseFileButton_Click);
            // 
            // inputXmlTb
            // 
            this.inputXmlTb.Location = new System.Drawing.Point(12, 166);
            this.inputXmlTb.Name = "inputXmlTb";
            this.inputXmlTb.Size = new System.Drawing.Size(306, 20);
            this.inputXmlTb.TabIndex = 34;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 150);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 33;
            this.label3.Text = "Existing XML file:";
            // 
            // importXmlCamerasBtn
            // 
            this.importXmlCamerasBtn.Location = new System.Drawing.Point(12, 192);
            this.importXmlCamerasBtn.Name = "importXmlCamerasBtn";
            this.importXmlCamerasBtn.Size = new System.Drawing.Size(400, 35);
            this.importXmlCamerasBtn.TabIndex = 32;
            this.importXmlCamerasBtn.Text = "Import XML Cameras";
            this.importXmlCamerasBtn.UseVisualStyleBackColor = true;
            this.importXmlCamerasBtn.Click += new System.EventHandler(this.importXmlCamerasBtn_Click);
            // 
            // XmlCameraForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 364);
            this.Controls.Add(this.cameraNamesClb);
            this.Controls.Add(this.inputXmlTb);
            this.Controls.Add(this.browseDirButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.importXmlCamerasBtn);
            this.Controls.Add(this.writeToXmlBtn);
            this.Controls.Add(this.selectAllCb);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressTb);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.HelpButton = true;
            this.Name = "XmlCameraForm";
            this.ShowInTaskbar = false;
            this.Text = "Import/Export Cameras";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
