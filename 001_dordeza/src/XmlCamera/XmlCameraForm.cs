/*
 * Lists the active document's cameras by name, writes the document's camera data to an XML file,
 * and reads camera data from an XML file back into the document, logging each step to the status
 * box. The XML path in inputXmlTb is shared state: export sets it, Browse sets it, and import
 * reads it, so after an export the same file is ready to import. The actual reading and writing is
 * done by XmlCameraModel, which is created with a reference to this form.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.IO;
using SW_API;

namespace dordeza.XmlCamera
{     
    /// <summary>
    /// Window to export cameras of the active document to XML and import them back.
    /// </summary>
    public partial class XmlCameraForm : System.Windows.Forms.Form
    {
        public TextBox progressTb;

        private System.Windows.Forms.Label label2;

        public CheckedListBox cameraNamesClb;
        private Button writeToXmlBtn;
        private CheckBox selectAllCb;
        private Label label1;
        private Button browseDirButton;
        private TextBox inputXmlTb;
        private Label label3;
        private Button importXmlCamerasBtn;

        private XmlCameraModel XmlCameraModel;
        private DordeZa UserAddin;

        public XmlCameraForm(DordeZa userAddin)
        {
            InitializeComponent();
            UserAddin = userAddin;
            // Created after InitializeComponent, so the form's controls already exist when the
            // model receives the form.
            XmlCameraModel = new XmlCameraModel(userAddin, this);

            List<Camera> cameras = userAddin.SWInstance.GetActiveDocument().GetCameras(out _);
            // Starts at 1, so the first camera returned is not listed; list item i corresponds to
            // cameras[i + 1].
            for (int i = 1; i < cameras.Count; i++)
            {
                cameraNamesClb.Items.Add(cameras[i].Name);
            }
        }
        private void selectAllCb_CheckedChanged(object sender, EventArgs e)
        {
            // Applies the checkbox state to every item, so unchecking Select All also clears items
            // the user ticked by hand.
            for (int i = 0; i < cameraNamesClb.Items.Count; i++)
            {
                cameraNamesClb.SetItemChecked(i, selectAllCb.Checked);
            }
        }

        private void writeToXmlBtn_Click(object sender, EventArgs e)
        {
            try
            {
                ResetProgressText();
                // The document path supplies both the dialog's starting folder and the output
                // name, e.g. C:\work\pump.part with folder D:\out chosen gives D:\out\pump.xml.
                string inputFilePath = UserAddin.SWInstance.GetActiveDocument().PathName;

                var folderBrowserDialog = new FolderBrowserDialog();

                folderBrowserDialog.SelectedPath = Path.GetDirectoryName(inputFilePath);

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    string selectedFolderPath = folderBrowserDialog.SelectedPath;
                    inputXmlTb.Text = Path.Combine(selectedFolderPath ,Path.GetFileNameWithoutExtension(inputFilePath) + ".xml");
                }
                // On Cancel nothing is written, so a file chosen earlier for import is kept.
                else return;
                AddProgressText($"Writing camera data to XML...");
                // Writes to the path now shown in the text box, not to a separate variable, so the
                // box and the written file always match.
                XmlCameraModel.FromDocToXml(inputXmlTb.Text);
                AddProgressText($"Camera data written to: {inputXmlTb.Text}");
            }
            catch (Exception exc)
            {
                // Any exception from the dialog or the model ends up here; the details go to the
                // log and the message box only points to it.
                AddProgressText("Error: " + exc.Message);
                MessageBox.Show(
                    "Failed to write camera data! See log for details.",
                    "CadSuite Tools",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        private void browseFileButton_Click(object sender, EventArgs e)
        {
            string inputFilePath = UserAddin.SWInstance.GetActiveDocument().PathName;

            var fileBrowserDialog = new OpenFileDialog();

            // GetDirectoryName can throw on a path it cannot parse, and the empty directory then
            // lets the dialog choose its own start folder.
            try
            {
                fileBrowserDialog.InitialDirectory = Path.GetDirectoryName(inputFilePath);
            }
            catch
            {
                fileBrowserDialog.InitialDirectory = "";
            }

            fileBrowserDialog.Filter = "XML Files|*.xml";
            if (fileBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string selectedFilePath = fileBrowserDialog.FileName;
                inputXmlTb.Text = selectedFilePath;
            }

        }

        private void importXmlCamerasBtn_Click(object sender, EventArgs e)
        {
            try
            {
                ResetProgressText();
                string inputFilePath = inputXmlTb.Text;
                // File.Exists is false for an empty or missing path, so both cases reach the catch
                // below as the same error.
                if (!File.Exists(inputFilePath))
                {
                    throw new Exception("Please specifiy XML file path.");
                }
                AddProgressText($"Updating cameras...");

                XmlCameraModel.FromXmlToDoc(inputFilePath);
                AddProgressText($"Finished camera import. Save the documents to apply changes.");
                MessageBox.Show(
                    "Done. See log for details.",
                    "CadSuite Tools",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
            }
            catch (Exception exc)
            {
                AddProgressText("Error: " + exc.Message);
                MessageBox.Show(
                    "Failed to import cameras! See log for details.",
                    "CadSuite Tools",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
            }
            
        }

        internal void AddProgressText(string text)
        {
            // Adds a line break only when one is missing, so each call produces exactly one log
            // line.
            if (!text.EndsWith(Environment.NewLine))
            {
                text += Environment.NewLine;
            }

            this.progressTb.AppendText(text);
            // DoEvents lets the text box repaint while the import or export keeps running
            // synchronously on the UI thread.
            Application.DoEvents();
        }

        internal void ResetProgressText()
        {
            this.progressTb.Clear();
            // Same repaint as in AddProgressText, so the cleared log shows before the long
            // operation starts.
            Application.DoEvents();
        }
    }
}
