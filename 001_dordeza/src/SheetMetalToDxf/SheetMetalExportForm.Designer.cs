namespace dordeza.SheetMetalToDxf {
  partial class SheetMetalExportForm {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    private void InitializeComponent() {
      this.progressTb = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.runExportBtn = new System.Windows.Forms.Button();
      this.selectAllCb = new System.Windows.Forms.CheckBox();
      this.configsClb = new System.Windows.Forms.CheckedListBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.browseDirButton = new System.Windows.Forms.Button();
      this.outputDirTb = new System.Windows.Forms.TextBox();
      this.cancelBtn = new System.Windows.Forms.Button();
      this.exportToCb = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.helpOutputNameBtn = new System.Windows.Forms.Button();
      this.outputNameTb = new System.Windows.Forms.TextBox();
      this.relativeDirCb = new System.Windows.Forms.CheckBox();
      this.dxfOptsListBox = new System.Windows.Forms.CheckedListBox();
      this.SuspendLayout();
      // 
      // progressTb
      // 
      this.progressTb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.progressTb.BackColor = System.Drawing.SystemColors.Window;
      this.progressTb.Location = new System.Drawing.Point(12, 299);
      this.progressTb.Multiline = true;
      this.progressTb.Name = "progressTb";
      this.progressTb.ReadOnly = true;
      this.progressTb.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.progressTb.Size = new System.Drawing.Size(437, 148);
      this.progressTb.TabIndex = 5;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Location = new System.Drawing.Point(12, 283);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(57, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "Status log:";
      // 
      // runExportBtn
      // 
      this.runExportBtn.Location = new System.Drawing.Point(12, 251);
      this.runExportBtn.Name = "runExportBtn";
      this.runExportBtn.Size = new System.Drawing.Size(306, 23);
      this.runExportBtn.TabIndex = 2;
      this.runExportBtn.Text = "Run Export";
      this.runExportBtn.UseVisualStyleBackColor = true;
      this.runExportBtn.Click += new System.EventHandler(this.RunExportBtn_Click);
      // 
      // selectAllCb
      // 
      this.selectAllCb.AutoSize = true;
      this.selectAllCb.Location = new System.Drawing.Point(168, 89);
      this.selectAllCb.Name = "selectAllCb";
      this.selectAllCb.Size = new System.Drawing.Size(70, 17);
      this.selectAllCb.TabIndex = 3;
      this.selectAllCb.Text = "Select All";
      this.selectAllCb.UseVisualStyleBackColor = true;
      this.selectAllCb.CheckedChanged += new System.EventHandler(this.SelectAllCb_CheckedChanged);
      // 
      // configsClb
      // 
      this.configsClb.CheckOnClick = true;
      this.configsClb.FormattingEnabled = true;
      this.configsClb.Location = new System.Drawing.Point(12, 106);
      this.configsClb.Name = "configsClb";
      this.configsClb.ScrollAlwaysVisible = true;
      this.configsClb.Size = new System.Drawing.Size(306, 139);
      this.configsClb.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(9, 90);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(153, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Select configurations to export:";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(9, 9);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(85, 13);
      this.label3.TabIndex = 6;
      this.label3.Text = "Output directory:";
      // 
      // browseDirButton
      // 
      this.browseDirButton.Location = new System.Drawing.Point(324, 24);
      this.browseDirButton.Name = "browseDirButton";
      this.browseDirButton.Size = new System.Drawing.Size(125, 23);
      this.browseDirButton.TabIndex = 8;
      this.browseDirButton.Text = "Browse...";
      this.browseDirButton.UseVisualStyleBackColor = true;
      this.browseDirButton.Click += new System.EventHandler(this.BrowseDirButton_Click);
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
      this.cancelBtn.Location = new System.Drawing.Point(324, 251);
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.Size = new System.Drawing.Size(125, 23);
      this.cancelBtn.TabIndex = 11;
      this.cancelBtn.Text = "Cancel";
      this.cancelBtn.UseVisualStyleBackColor = true;
      this.cancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
      // 
      // exportToCb
      // 
      this.exportToCb.FormattingEnabled = true;
      this.exportToCb.Location = new System.Drawing.Point(324, 106);
      this.exportToCb.Name = "exportToCb";
      this.exportToCb.Size = new System.Drawing.Size(125, 21);
      this.exportToCb.TabIndex = 12;
      this.exportToCb.SelectedIndexChanged += new System.EventHandler(this.ExportToCb_SelectedIndexChanged);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(321, 90);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(52, 13);
      this.label4.TabIndex = 13;
      this.label4.Text = "Export to:";
      // 
      // helpOutputNameBtn
      // 
      this.helpOutputNameBtn.BackColor = System.Drawing.SystemColors.ControlLight;
      this.helpOutputNameBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.helpOutputNameBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.helpOutputNameBtn.ForeColor = System.Drawing.Color.Black;
      this.helpOutputNameBtn.Location = new System.Drawing.Point(324, 50);
      this.helpOutputNameBtn.Margin = new System.Windows.Forms.Padding(0);
      this.helpOutputNameBtn.Name = "helpOutputNameBtn";
      this.helpOutputNameBtn.Size = new System.Drawing.Size(23, 24);
      this.helpOutputNameBtn.TabIndex = 18;
      this.helpOutputNameBtn.Text = "?";
      this.helpOutputNameBtn.UseVisualStyleBackColor = false;
      this.helpOutputNameBtn.Click += new System.EventHandler(this.HelpOutputNameBtn_Click);
      // 
      // outputNameTb
      // 
      this.outputNameTb.Location = new System.Drawing.Point(12, 52);
      this.outputNameTb.Name = "outputNameTb";
      this.outputNameTb.Size = new System.Drawing.Size(306, 20);
      this.outputNameTb.TabIndex = 17;
      this.outputNameTb.Text = "SheetMetal-[smbmn]-[smbt]/[fn]-[cfg]-[smbfn]-[smbmn]-[smbt]";
      // 
      // relativeDirCb
      // 
      this.relativeDirCb.AutoSize = true;
      this.relativeDirCb.Location = new System.Drawing.Point(100, 8);
      this.relativeDirCb.Name = "relativeDirCb";
      this.relativeDirCb.Size = new System.Drawing.Size(153, 17);
      this.relativeDirCb.TabIndex = 19;
      this.relativeDirCb.Text = "Relative to part documents";
      this.relativeDirCb.UseVisualStyleBackColor = true;
      this.relativeDirCb.CheckedChanged += new System.EventHandler(this.RelativeDirCb_CheckedChanged);
      // 
      // dxfOptsListBox
      // 
      this.dxfOptsListBox.CheckOnClick = true;
      this.dxfOptsListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dxfOptsListBox.FormattingEnabled = true;
      this.dxfOptsListBox.HorizontalScrollbar = true;
      this.dxfOptsListBox.Items.AddRange(new object[] {
            "Hidden edges",
            "Bend lines",
            "Sketches",
            "Library features",
            "Forming tools",
            "Bounding box"});
      this.dxfOptsListBox.Location = new System.Drawing.Point(324, 133);
      this.dxfOptsListBox.Name = "dxfOptsListBox";
      this.dxfOptsListBox.Size = new System.Drawing.Size(125, 94);
      this.dxfOptsListBox.TabIndex = 20;
      this.dxfOptsListBox.SelectedIndexChanged += new System.EventHandler(this.DxfOptsListBox_SelectedIndexChanged);
      // 
      // SheetMetalExportForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(461, 459);
      this.Controls.Add(this.dxfOptsListBox);
      this.Controls.Add(this.relativeDirCb);
      this.Controls.Add(this.configsClb);
      this.Controls.Add(this.helpOutputNameBtn);
      this.Controls.Add(this.outputNameTb);
      this.Controls.Add(this.exportToCb);
      this.Controls.Add(this.cancelBtn);
      this.Controls.Add(this.browseDirButton);
      this.Controls.Add(this.outputDirTb);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.progressTb);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.runExportBtn);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.selectAllCb);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.HelpButton = true;
      this.Name = "SheetMetalExportForm";
      this.ShowInTaskbar = false;
      this.Text = "Sheet Metal Export";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SheetMetalExportForm_FormClosed);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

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
    private System.Windows.Forms.Button helpOutputNameBtn;
    private System.Windows.Forms.TextBox outputNameTb;
    private System.Windows.Forms.CheckBox relativeDirCb;
    private System.Windows.Forms.CheckedListBox dxfOptsListBox;
  }
}
