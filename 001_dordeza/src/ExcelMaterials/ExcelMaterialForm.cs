using System;
using System.Windows.Forms;

namespace dordeza.ExcelMaterials
{
    /// <summary>
    /// Exports the materials of the checked configurations to an Excel file, or applies the materials of such a
    /// file to the active document (ExcelMaterialsModel).
    /// </summary>
    public class ExcelMaterialForm : Form
    {
        public CheckedListBox configsClb = new CheckedListBox { Left = 12, Top = 12, Width = 300, Height = 110, CheckOnClick = true };
        public CheckBox includeBodiesCb = new CheckBox { Left = 12, Top = 128, Width = 200, Text = "Include bodies" };
        public Button exportBtn = new Button { Left = 318, Top = 12, Width = 90, Text = "Export..." };
        public Button importBtn = new Button { Left = 318, Top = 42, Width = 90, Text = "Import..." };
        public TextBox progressTb = new TextBox { Left = 12, Top = 156, Width = 396, Height = 100, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private ExcelMaterialsModel ExcelMaterialsModel;

        public ExcelMaterialForm(DordeZa userAddin)
        {
            Text = "Add/Change Materials";
            ClientSize = new System.Drawing.Size(420, 268);
            Controls.AddRange(new Control[] { configsClb, includeBodiesCb, exportBtn, importBtn, progressTb });
            ExcelMaterialsModel = new ExcelMaterialsModel(userAddin, this);

            // Configurations are read once, from the document that is active when the form opens.
            // The active configuration starts checked.
            var doc = userAddin.SWInstance.GetActiveDocument();
            var activeConfigName = doc.GetActiveConfiguration().Name;
            foreach (var name in doc.GetConfigurationNames())
                configsClb.Items.Add(name, name == activeConfigName);

            // Each action reads before it writes, because the write step uses the data the read
            // step retrieved. Export reads the document and writes the file; import reads the file
            // and updates the document.
            exportBtn.Click += (s, e) => Run(new SaveFileDialog { Filter = "Excel files (*.xls)|*.xls" }, path =>
            {
                ExcelMaterialsModel.RetrieveMaterialDataFromSW();
                ExcelMaterialsModel.WriteRetrievedDataToExcel(path);
            });
            importBtn.Click += (s, e) => Run(new OpenFileDialog { Filter = "Excel files (*.xls, *.xlsx)|*.xls;*.xlsx" }, path =>
            {
                ExcelMaterialsModel.RetrieveMaterialDataFromExcel(path);
                ExcelMaterialsModel.UpdateActiveDocumentFromRetrievedData();
            });
        }

        /// <summary>
        /// Shows the dialog, then runs the action on the chosen path. Cancelling does nothing. An
        /// exception is logged as an ERROR line and not rethrown, so the form stays open.
        /// </summary>
        private void Run(FileDialog dialog, Action<string> action)
        {
            // A new dialog is made for each click and is disposed here.
            using (dialog)
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                // The check box is read after the dialog closes, so its state at that moment is
                // what counts.
                ExcelMaterialsModel.IncludeBodies = includeBodiesCb.Checked;
                try
                {
                    action(dialog.FileName);
                    AddProgressText("Done: " + dialog.FileName, true);
                }
                catch (Exception ex)
                {
                    AddProgressText("ERROR: " + ex.Message, true);
                }
            }
        }

        /// <summary>
        /// Same as in DxfToBodyForm: the time comes first, and DoEvents repaints the log during a
        /// long run.
        /// </summary>
        public void AddProgressText(string text, bool prependTimestamp = true)
        {
            if (prependTimestamp)
                text = $"{DateTime.Now.ToString("HH:mm:ss")} - {text}";
            progressTb.AppendText(text + Environment.NewLine);
            Application.DoEvents();
        }
    }
}
