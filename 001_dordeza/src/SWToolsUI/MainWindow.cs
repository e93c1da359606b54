using System.Windows;
using System.Windows.Controls;

namespace SWToolsUI
{
    /// <summary>
    /// The references window of a document (DordeZa.AnalyzeReferences): lists the files the document references,
    /// as the Document Manager reads them from the file.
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
            referencesLb.ItemsSource = SW_API.ModelDocument.GetReferences(documentPath, true);
        }
    }
}
