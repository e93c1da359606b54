/*
 * Collects weldment export options and runs the export through a WeldmentExportModel that receives
 * this form. Run Export copies the directory, relative flag and name template into the model, then
 * calls RunWeldmentExport on a thread-pool thread through an asynchronous delegate call. The
 * public CommandInProgress and UserCanceled flags are shared with that worker, and AddProgressText
 * marshals log lines back to the UI thread. The relative-directory flag and name template are
 * saved to user settings when the form closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace dordeza.WeldmentToStep {
    public partial class WeldmentExportForm : Form {
        /// <summary>
        /// Set when an export starts and cleared in the completion callback; a second click while
        /// it is set only writes a log line.
        /// </summary>
        public bool CommandInProgress = false;
        /// <summary>
        /// Only the Cancel button sets this, and only while an export runs; the completion callback
        /// clears it.
        /// </summary>
        public bool UserCanceled = false;
        WeldmentExportModel WeldExportModel;
        WeldmentNameHelpForm WeldHelpForm;

        public WeldmentExportForm(DordeZa userAddin) {
            InitializeComponent();

            WeldExportModel = new WeldmentExportModel(userAddin, this);
            outputDirTb.Text = WeldExportModel.UserOutputDir;
            exportToCb.DataSource = Enum.GetValues(typeof(WeldmentExportTo));
            if (!string.IsNullOrEmpty(Properties.Settings.Default.WeldmentNameTemplate)) {
                outputNameTb.Text = Properties.Settings.Default.WeldmentNameTemplate;
            }
            // If the saved value is true, this raises CheckedChanged, which locks the directory
            // box and the browse button; if false, the controls keep their editable defaults.
            relativeDirCb.Checked = Properties.Settings.Default.WeldmentRelativeTo;

            //Get a list of configurations and populate CLB
            var swActiveDoc = userAddin.SWInstance.GetActiveDocument();
            var activeCfgName = swActiveDoc.GetActiveConfiguration().Name;
            var cfgNames = swActiveDoc.GetConfigurationNames();
            // Items are added to an empty list in array order, so index i here is the same item
            // index that SetItemChecked uses.
            for (int i = 0; i < cfgNames.Length; i++) {
                configsClb.Items.Add(cfgNames[i]);
                if (activeCfgName == cfgNames[i]) {
                    configsClb.SetItemChecked(i, true);
                }
            }
        }

        private void RunExportBtn_Click(object sender, EventArgs e) {
            if (CommandInProgress) {
                AddProgressText("Export already in progress...");
                return;
            }
            CommandInProgress = true;
            progressTb.Clear();
            AddProgressText("Starting Weldment to STEP export...");
            // The values are read here on the UI thread, before the worker starts on another
            // thread.
            WeldExportModel.UserOutputDir = outputDirTb.Text;
            WeldExportModel.RelativeDir = relativeDirCb.Checked;
            WeldExportModel.OutputNameTemplate = outputNameTb.Text;
            var weldmentExportWorker = new MethodInvoker(WeldExportModel.RunWeldmentExport);
            // The callback runs on a pool thread after RunWeldmentExport returns or throws; the
            // flags are reset first, so a failed run still lets a new export start, and EndInvoke
            // rethrows the worker's exception.
            weldmentExportWorker.BeginInvoke((ar) => {
                CommandInProgress = false;
                UserCanceled = false;
                try {
                    weldmentExportWorker.EndInvoke(ar);
                }
                catch (Exception ex) {
                    MessageBox.Show("Weldment export failed: " + ex.Message, "Weldment to STEP export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }, null);
        }
        /// <summary>
        /// Checking or unchecking this overwrites every item's own check state.
        /// </summary>
        private void selectAllCb_CheckedChanged(object sender, EventArgs e) {
            for (var i = 0; i < configsClb.Items.Count; i++) {
                configsClb.SetItemChecked(i, selectAllCb.Checked);
            }
        }

        private void browseDirButton_Click(object sender, EventArgs e) {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = WeldExportModel.UserOutputDir;
            if (fbd.ShowDialog() == DialogResult.OK) {
                string filePath = fbd.SelectedPath;
                WeldExportModel.UserOutputDir = filePath;
                outputDirTb.Text = filePath;
            }
        }
        /// <summary>
        /// With nextLines true, "Done" becomes "14:05:09 - Done" plus a newline; a newline is never
        /// doubled.
        /// </summary>
        internal void AddProgressText(string text, bool nextLines = true) {
            if (nextLines) {
                text = $"{DateTime.Now.ToString("HH:mm:ss")} - {text}";
            }
            if (!text.EndsWith(Environment.NewLine)) {
                text += Environment.NewLine;
            }
            // Worker-thread calls are marshalled to the UI thread through Invoke.
            if (progressTb.InvokeRequired) {
                progressTb.Invoke(new MethodInvoker(() => { progressTb.AppendText(text); }), null);
            }
            else {
                progressTb.AppendText(text);
            }
            // Pumps pending messages so the log repaints during long UI-thread work.
            Application.DoEvents();
        }

        private void cancelBtn_Click(object sender, EventArgs e) {
            if (CommandInProgress) {
                UserCanceled = true;
                AddProgressText("Canceling operation...");
            }
        }

        private void exportToCb_SelectedIndexChanged(object sender, EventArgs e) {
            WeldExportModel.ExportTo = (WeldmentExportTo)Enum.Parse(typeof(WeldmentExportTo), exportToCb.SelectedValue.ToString());
        }

        /// <summary>
        /// Each click disposes any earlier help window and opens a new one.
        /// </summary>
        private void helpOutputNameBtn_Click(object sender, EventArgs e) {
            if (WeldHelpForm != null) {
                WeldHelpForm.Dispose();
                WeldHelpForm = null;
            }
            WeldHelpForm = new WeldmentNameHelpForm();
            WeldHelpForm.Show();
        }

        private void relativeDirCb_CheckedChanged(object sender, EventArgs e) {
            outputDirTb.ReadOnly = relativeDirCb.Checked;
            browseDirButton.Enabled = !relativeDirCb.Checked;
        }

        /// <summary>
        /// Only the relative flag and the name template are saved; the output directory is not.
        /// </summary>
        private void WeldmentExportForm_FormClosed(object sender, FormClosedEventArgs e) {
            if (WeldHelpForm != null) {
                WeldHelpForm.Close();
                WeldHelpForm.Dispose();
                WeldHelpForm = null;
            }
            dordeza.Properties.Settings.Default.WeldmentRelativeTo = relativeDirCb.Checked;
            dordeza.Properties.Settings.Default.WeldmentNameTemplate = outputNameTb.Text;
            dordeza.Properties.Settings.Default.Save();
        }
    }
}
