namespace dordeza.WeldmentToStep {
    partial class WeldmentExportForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            progressTb = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            runExportBtn = new System.Windows.Forms.Button();
            selectAllCb = new System.Windows.Forms.CheckBox();
            configsClb = new System.Windows.Forms.CheckedListBox();
            label1 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            browseDirButton = new System.Windows.Forms.Button();
            outputDirTb = new System.Windows.Forms.TextBox();
            cancelBtn = new System.Windows.Forms.Button();
            exportToCb = new System.Windows.Forms.ComboBox();
            label4 = new System.Windows.Forms.Label();
            outputNameTb = new System.Windows.Forms.TextBox();
            helpOutputNameBtn = new System.Windows.Forms.Button();
            relativeDirCb = new System.Windows.Forms.CheckBox();
            SuspendLayout();
            // 
            // progressTb
            // 
            progressTb.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressTb.BackColor = System.Drawing.SystemColors.Window;
            progressTb.Location = new System.Drawing.Point(12, 295);
            progressTb.Multiline = true;
            progressTb.Name = "progressTb";
            progressTb.ReadOnly = true;
            progressTb.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            progressTb.Size = new System.Drawing.Size(428, 174);
            progressTb.TabIndex = 5;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Location = new System.Drawing.Point(9, 279);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(57, 13);
            label2.TabIndex = 4;
            label2.Text = "Status log:";
            // 
            // runExportBtn
            // 
            runExportBtn.Location = new System.Drawing.Point(12, 253);
            runExportBtn.Name = "runExportBtn";
            runExportBtn.Size = new System.Drawing.Size(306, 23);
            runExportBtn.TabIndex = 2;
            runExportBtn.Text = "Run Export";
            runExportBtn.UseVisualStyleBackColor = true;
            runExportBtn.Click += RunExportBtn_Click;
            // 
            // selectAllCb
            // 
            selectAllCb.AutoSize = true;
            selectAllCb.Location = new System.Drawing.Point(168, 89);
            selectAllCb.Name = "selectAllCb";
            selectAllCb.Size = new System.Drawing.Size(70, 17);
            selectAllCb.TabIndex = 3;
            selectAllCb.Text = "Select All";
            selectAllCb.UseVisualStyleBackColor = true;
            selectAllCb.CheckedChanged += selectAllCb_CheckedChanged;
            // 
            // configsClb
            // 
            configsClb.CheckOnClick = true;
            configsClb.FormattingEnabled = true;
            configsClb.Location = new System.Drawing.Point(12, 106);
            configsClb.Name = "configsClb";
            configsClb.ScrollAlwaysVisible = true;
            configsClb.Size = new System.Drawing.Size(306, 139);
            configsClb.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(9, 90);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(153, 13);
            label1.TabIndex = 1;
            label1.Text = "Select configurations to export:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(9, 9);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(85, 13);
            label3.TabIndex = 6;
            label3.Text = "Output directory:";
            // 
            // browseDirButton
            // 
            browseDirButton.Location = new System.Drawing.Point(324, 24);
            browseDirButton.Name = "browseDirButton";
            browseDirButton.Size = new System.Drawing.Size(116, 23);
            browseDirButton.TabIndex = 8;
            browseDirButton.Text = "Browse...";
            browseDirButton.UseVisualStyleBackColor = true;
            browseDirButton.Click += browseDirButton_Click;
            // 
            // outputDirTb
            // 
            this.outputDirTb.Location = new System.Drawing.Point(12, 26);
            this.outputDirTb.Name = "outputDirTb";
            this.outputDirTb.Size = new System.Drawing.Size(306, 20);
            this.outputDirTb.TabIndex = 7;
            // 
            // cancelBtn
            // 
            cancelBtn.Location = new System.Drawing.Point(324, 253);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new System.Drawing.Size(116, 23);
            cancelBtn.TabIndex = 11;
            cancelBtn.Text = "Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += cancelBtn_Click;
            // 
            // exportToCb
            // 
            exportToCb.FormattingEnabled = true;
            exportToCb.Location = new System.Drawing.Point(324, 106);
            exportToCb.Name = "exportToCb";
            exportToCb.Size = new System.Drawing.Size(116, 21);
            exportToCb.TabIndex = 12;
            exportToCb.SelectedIndexChanged += exportToCb_SelectedIndexChanged;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(321, 90);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(52, 13);
            label4.TabIndex = 13;
            label4.Text = "Export to:";
            // 
            // outputNameTb
            // 
            this.outputNameTb.Location = new System.Drawing.Point(12, 52);
            this.outputNameTb.Name = "outputNameTb";
            this.outputNameTb.Size = new System.Drawing.Size(306, 20);
            this.outputNameTb.TabIndex = 15;
            this.outputNameTb.Text = "Weldments-[wbmn]/[fn]-[cfg]-[wbfn]";
            // 
            // helpOutputNameBtn
            // 
            helpOutputNameBtn.BackColor = System.Drawing.SystemColors.ControlLight;
            helpOutputNameBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            helpOutputNameBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            helpOutputNameBtn.ForeColor = System.Drawing.Color.Black;
            helpOutputNameBtn.Location = new System.Drawing.Point(324, 50);
            helpOutputNameBtn.Margin = new System.Windows.Forms.Padding(0);
            helpOutputNameBtn.Name = "helpOutputNameBtn";
            helpOutputNameBtn.Size = new System.Drawing.Size(23, 24);
            helpOutputNameBtn.TabIndex = 16;
            helpOutputNameBtn.Text = "?";
            helpOutputNameBtn.UseVisualStyleBackColor = false;
            helpOutputNameBtn.Click += helpOutputNameBtn_Click;
            // 
            // relativeDirCb
            // 
            relativeDirCb.AutoSize = true;
            relativeDirCb.Location = new System.Drawing.Point(100, 8);
            relativeDirCb.Name = "relativeDirCb";
            relativeDirCb.Size = new System.Drawing.Size(153, 17);
            relativeDirCb.TabIndex = 17;
            relativeDirCb.Text = "Relative to part documents";
            relativeDirCb.UseVisualStyleBackColor = true;
            relativeDirCb.CheckedChanged += relativeDirCb_CheckedChanged;
            // 
            // WeldmentExportForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(452, 481);
            Controls.Add(this.outputDirTb);
            Controls.Add(this.relativeDirCb);
            Controls.Add(this.configsClb);
            Controls.Add(this.helpOutputNameBtn);
            Controls.Add(this.outputNameTb);
            Controls.Add(this.exportToCb);
            Controls.Add(cancelBtn);
            Controls.Add(browseDirButton);
            Controls.Add(label3);
            Controls.Add(progressTb);
            Controls.Add(label2);
            Controls.Add(selectAllCb);
            Controls.Add(runExportBtn);
            Controls.Add(label1);
            Controls.Add(label4);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            HelpButton = true;
            Name = "WeldmentExportForm";
            ShowInTaskbar = false;
            Text = "Weldment Export";
            FormClosed += WeldmentExportForm_FormClosed;
            ResumeLayout(false);
            PerformLayout();
        }

        public System.Windows.Forms.TextBox progressTb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button runExportBtn;
        private System.Windows.Forms.CheckBox selectAllCb;
        public System.Windows.Forms.CheckedListBox configsClb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button browseDirButton;
        private System.Windows.Forms.TextBox outputDirTb;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.ComboBox exportToCb;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox outputNameTb;
        private System.Windows.Forms.Button helpOutputNameBtn;
        private System.Windows.Forms.CheckBox relativeDirCb;

        #endregion
    }
}
