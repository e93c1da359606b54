/*
 * Builds the sheet metal export dialog, restores its last settings from Properties.Settings, lists
 * the active document's configurations and hands the chosen options to a SheetMetalExportModel
 * that it creates with a reference back to this form. Pressing Run copies the control values into
 * the model and runs RunSheetMetalExport asynchronously through a delegate. The public
 * CommandInProgress and UserCanceled flags are shared with that background run, and
 * AddProgressText lets it write to the status log from any thread. Settings are written back when
 * the form closes.
 */
using Microsoft.Extensions.Logging;
using SolidWorks.Interop.sldworks;
using SystemEx;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static dordeza.SheetMetalToDxf.SheetMetalExportModel;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using Form = System.Windows.Forms.Form;
using Label = System.Windows.Forms.Label;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using TextBox = System.Windows.Forms.TextBox;
using Thread = System.Threading.Thread;
using Timer = System.Windows.Forms.Timer;

namespace dordeza.SheetMetalToDxf {
  public partial class SheetMetalExportForm : Form {
    public bool CommandInProgress;
    public bool UserCanceled;
    private SheetMetalExportModel SmeModel;
    private SheetMetalNameHelpForm SmHelpForm;
    #region main form methods
    /// <summary>
    /// The model gets this form so that it can report progress; the option controls are then filled
    /// from saved settings, which may override designer defaults.
    /// </summary>
    public SheetMetalExportForm(DordeZa userAddin) {
      InitializeComponent();
      SmeModel = new SheetMetalExportModel(userAddin,this);

      this.exportToCb.DataSource = Enum.GetValues(typeof(SheetMetalExportTo));

      if (!string.IsNullOrEmpty(Properties.Settings.Default.SheetMetalNameTemplate)) {
        this.outputNameTb.Text = Properties.Settings.Default.SheetMetalNameTemplate;
      }

      // Saved options are checked-item indices joined by '|'. For example, "0|2" checks "Hidden
      // edges" and "Sketches", and an index not below the item count is skipped.
      if (!string.IsNullOrEmpty(Properties.Settings.Default.SheetMetalDxfExportOpts)) {
        foreach (var s in Properties.Settings.Default.SheetMetalDxfExportOpts.Split(new char[] { '|' })) {
          if (s.toInt() < this.dxfOptsListBox.Items.Count)
            this.dxfOptsListBox.SetItemChecked(s.toInt(), true);
        }
      }
      
      // Setting Checked raises RelativeDirCb_CheckedChanged, so the directory box and Browse
      // button take the saved state.
      this.relativeDirCb.Checked = Properties.Settings.Default.SheetMetalRelativeTo;

      var modelDoc = userAddin.SWInstance.GetActiveDocument();
      var docPath = modelDoc.PathName;

      // An unsaved document has no path, so the output directory keeps its previous text.
      if (!String.IsNullOrEmpty(docPath)) {
        outputDirTb.Text = Path.GetDirectoryName(docPath);
      }

      //fill configs
      var activeConfigName = modelDoc.GetActiveConfiguration().Name;
      var configs = modelDoc.GetConfigurationNames();

      // Items are added in order to an empty list, so index i in configsClb matches configs[i] for
      // SetItemChecked.
      for (var i = 0; i < configs.Length; i++) {
        configsClb.Items.Add(configs[i]);
        if (activeConfigName == configs[i])
          configsClb.SetItemChecked(i, true);
      }
    }

    private void RunExportBtn_Click(object sender, EventArgs e) {
      // This prevents a second concurrent export while the background run has not yet reached its
      // completion callback.
      if (this.CommandInProgress) { 
        AddProgressText("Export already in progress...");
        return;
      }
      this.progressTb.Clear();
      AddProgressText($"Starting SheetMetal to {this.exportToCb.SelectedValue} export...");

      //update settings
      SmeModel.UserOutputDir = this.outputDirTb.Text;
      SmeModel.OutputNameTemplate = this.outputNameTb.Text;
      SmeModel.ToRelativeDir = this.relativeDirCb.Checked;
      SmeModel.ExportTo = (SheetMetalExportTo)Enum.Parse(typeof(SheetMetalExportTo), this.exportToCb.SelectedValue.ToString());

      //get dxf options
      SmeModel.DxfExportFlags = 1;
      // The flags start at 1 and each checked option ORs in its bit. For example, with hidden
      // edges and bend lines checked, 1|2|4 = 7.
      foreach (int chk in this.dxfOptsListBox.CheckedIndices) { 
        switch (chk) {
          case 0:
            //hidden edges
            SmeModel.DxfExportFlags |= 2;
            break;
          case 1:
            //bend lines
            SmeModel.DxfExportFlags |= 4;
            break;
          case 2:
            //sketches
            SmeModel.DxfExportFlags |= 8;
            break;
          case 3:
            //library features
            SmeModel.DxfExportFlags |= 32;
            break;
          case 4:
            //forming tools
            SmeModel.DxfExportFlags |= 64;
            break;
          case 5:
            //bounding box
            SmeModel.DxfExportFlags |= 2048;
            break;
        }
      }

      //start export
      CommandInProgress = true;
      // BeginInvoke runs the export on a thread-pool thread, and the callback clears both flags
      // only after it returns, which keeps the UI responsive and lets Cancel be clicked meanwhile.
      var dlg = new MethodInvoker(SmeModel.RunSheetMetalExport); 
      dlg.BeginInvoke(new AsyncCallback((ar) => {
        CommandInProgress = false; 
        UserCanceled = false;
      }), null);
    }

    /// <summary>
    /// This can be called from the background export. It marshals to the UI thread through Invoke
    /// when needed, and DoEvents then lets the form repaint and handle clicks.
    /// </summary>
    internal void AddProgressText(string text, bool prependTimestamp = true) {
      if (prependTimestamp)
        text = DateTime.Now.ToString("HH:mm:ss") + " - " + text;
      if (!text.EndsWith(Environment.NewLine))
        text += Environment.NewLine;

      if (progressTb.InvokeRequired) {
        progressTb.Invoke(new MethodInvoker(() => { 
          progressTb.AppendText(text); 
        }));
      }
      else {
        progressTb.AppendText(text);
      }      
      Application.DoEvents();
    }

    /// <summary>
    /// This overwrites any individual checks, so unchecking Select All clears every configuration.
    /// </summary>
    private void SelectAllCb_CheckedChanged(object sender, EventArgs e) {
      for (int i = 0; i < configsClb.Items.Count; i++) {
        configsClb.SetItemChecked(i, selectAllCb.Checked);
      }
    }
    #endregion

    #region buttons, comboboxes, etc.
    private void BrowseDirButton_Click(object sender, EventArgs e) {
      var dlg = new SystemEx.Dialogs.FolderSelectDialog();
      dlg.InitialDirectory = this.outputDirTb.Text;

      if (dlg.ShowDialog(this.Handle)) {
        var selectedDir = dlg.FileName;
        this.outputDirTb.Text = selectedDir;
      }
    }

    /// <summary>
    /// This only raises the shared flag and logs it; the flag is reset when the export callback
    /// runs.
    /// </summary>
    private void CancelBtn_Click(object sender, EventArgs e) {
      this.UserCanceled = true;
      this.AddProgressText("Canceling operation...");
    }

    /// <summary>
    /// The DXF option list is shown only while DXF is the selected target.
    /// </summary>
    private void ExportToCb_SelectedIndexChanged(object sender, EventArgs e) {
      if ((SheetMetalExportTo)Enum.Parse(typeof(SheetMetalExportTo), this.exportToCb.SelectedValue.ToString()) == SheetMetalExportTo.DXF) {
        this.dxfOptsListBox.Visible = true;
      }
      else {
        this.dxfOptsListBox.Visible = false;
      }

    }

    private void DxfOptsListBox_SelectedIndexChanged(object sender, EventArgs e) {

    }

    /// <summary>
    /// Any earlier help window is disposed first, so the form holds at most one instance.
    /// </summary>
    private void HelpOutputNameBtn_Click(object sender, EventArgs e) {
      if (this.SmHelpForm != null) {
        this.SmHelpForm.Dispose();
        this.SmHelpForm = null;
      }
      this.SmHelpForm = new SheetMetalNameHelpForm();
      this.SmHelpForm.Show();
    }

    /// <summary>
    /// With relative output the typed directory is locked and browsing is disabled.
    /// </summary>
    private void RelativeDirCb_CheckedChanged(object sender, EventArgs e) {
      this.outputDirTb.ReadOnly = this.relativeDirCb.Checked;
      this.browseDirButton.Enabled = !this.relativeDirCb.Checked;
    }

    /// <summary>
    /// This closes the help window and saves the checked DXF indices, the relative flag and the
    /// name template for the next time the form opens.
    /// </summary>
    private void SheetMetalExportForm_FormClosed(object sender, FormClosedEventArgs e) { 
      //close help form
      if (this.SmHelpForm != null) {
        this.SmHelpForm.Close();
        this.SmHelpForm.Dispose();
        this.SmHelpForm = null;
      }

      //save settings
      Properties.Settings.Default.SheetMetalDxfExportOpts = string.Join("|", this.dxfOptsListBox.CheckedIndices.Cast<int>().ToArray());
      Properties.Settings.Default.SheetMetalRelativeTo = this.relativeDirCb.Checked;
      Properties.Settings.Default.SheetMetalNameTemplate = this.outputNameTb.Text;
      Properties.Settings.Default.Save();
    }
    #endregion
  }
}
