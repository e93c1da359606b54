using System.Collections.Generic;
using System.Windows.Forms;
using SW_API.CosmosWorks;

namespace dordeza.SimulationsExport
{
    /// <summary>
    /// Lists the studies of the active simulation document (DordeZa.ExportSimulations fills simulationListBox)
    /// and exports the checked ones to the output folder.
    /// </summary>
    public class SimulationForm : Form
    {
        public CheckedListBox simulationListBox = new CheckedListBox { Left = 12, Top = 30, Width = 396, Height = 150, CheckOnClick = true };
        public Button exportBtn = new Button { Left = 318, Top = 186, Width = 90, Text = "Export" };
        internal CWStudyManager StudyManager;
        internal string OutputDir;

        public SimulationForm(CWStudyManager studyManager, string dir)
        {
            StudyManager = studyManager;
            OutputDir = dir;
            Text = "Export Simulations";
            ClientSize = new System.Drawing.Size(420, 220);
            Controls.AddRange(new Control[] { new Label { Left = 12, Top = 8, Width = 396, Text = "Output folder: " + dir }, simulationListBox, exportBtn });
            exportBtn.Click += (s, e) => ExportCheckedStudies();
        }

        private void ExportCheckedStudies()
        {
            var failed = new List<string>();
            // The list holds the studies in the study manager's order, so a checked index is the study's index.
            foreach (int i in simulationListBox.CheckedIndices)
            {
                var study = StudyManager.GetStudy(i);
                // Each study is written to the output folder under its own name, with format, unit and options 0.
                if (study.ExportSimulationStudy(OutputDir, study.Name, 0, 0, 0, 0, 0) != 0)
                    failed.Add(study.Name);
            }
            MessageBox.Show(failed.Count == 0 ? "Simulations exported." : "Failed to export: " + string.Join(", ", failed));
            Close();
        }
    }
}
