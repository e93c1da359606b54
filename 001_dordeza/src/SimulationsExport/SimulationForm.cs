using System.Windows.Forms;
using SW_API.CosmosWorks;

namespace dordeza.SimulationsExport
{
    /// <summary>
    /// Lists the studies of the active simulation document (DordeZa.ExportSimulations fills simulationListBox).
    /// </summary>
    public class SimulationForm : Form
    {
        public CheckedListBox simulationListBox = new CheckedListBox { Left = 12, Top = 30, Width = 396, Height = 150, CheckOnClick = true };
        internal CWStudyManager StudyManager;
        internal string OutputDir;

        public SimulationForm(CWStudyManager studyManager, string dir)
        {
            StudyManager = studyManager;
            OutputDir = dir;
            Text = "Export Simulations";
            ClientSize = new System.Drawing.Size(420, 192);
            Controls.AddRange(new Control[] { new Label { Left = 12, Top = 8, Width = 396, Text = "Output folder: " + dir }, simulationListBox });
        }
    }
}
