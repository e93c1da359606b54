using System.Windows;

namespace dordeza.AdvancedExport
{
    /// <summary>
    /// Interaction logic for AdvancedExportForm.xaml
    /// </summary>
    internal partial class AdvancedExportForm : Window
    {
        /// <summary>
        /// Type of log message for AdvancedExport Log
        /// </summary>
        internal enum LogType
        {
            /// <summary>
            /// Picks the log colour: Info black, Warning gold, Error indian red.
            /// </summary>
            Info,
            Warning,
            Error,
        }
    }
}
