using System.Windows;
using System.Windows.Controls;

namespace SWToolsUI
{
    /// <summary>
    /// The references window of a document (DordeZa.AnalyzeReferences); referencesLb is filled by that job.
    /// </summary>
    public class MainWindow : Window
    {
        public ListBox referencesLb = new ListBox();

        public MainWindow(string documentPath)
        {
            Title = "References of " + documentPath;
            Width = 600;
            Height = 400;
            Content = referencesLb;
        }
    }
}
