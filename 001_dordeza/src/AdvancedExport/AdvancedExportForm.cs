/*
 * Edits, saves and starts the advanced export settings for parts, assemblies and drawings. At
 * construction it loads three option sets from user settings into checkboxes and folder text
 * boxes. If a set cannot be read, it writes a fresh one in its place. Each run and each close
 * copies the controls back into the AdvancedExporter model and saves them to settings. A run
 * queues GatherExportData and RunExport on the window's own dispatcher, guarded by a flag. Log
 * appends coloured, timestamped lines to a rich text box and briefly pumps the dispatcher so the
 * text shows while the export holds the UI thread.
 */
using em = SystemEx.Dialogs;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Serialization;
using static dordeza.AdvancedExport.AdvancedExportForm;
using static System.Net.Mime.MediaTypeNames;

namespace dordeza.AdvancedExport
{
    /// <summary>
    /// Interaction logic for AdvancedExportForm.xaml
    /// </summary>
    internal partial class AdvancedExportForm : Window
    {
        /// <summary>
        /// The export model shared with the caller. Its three option properties are replaced from
        /// the controls before every run, and GatherExportData and RunExport read from it
        /// afterwards.
        /// </summary>
        internal AdvancedExporter AeModel;

        /// <summary>
        /// Set while a queued export runs and cleared when its dispatcher operation completes. A
        /// click that arrives in between, for example through message pumping such as the one in
        /// Log, only logs a warning.
        /// </summary>
        private bool CommandInProgress = false;

        internal AdvancedExportForm(AdvancedExporter aeModel)
        {
            // This call must come first, because LoadExportProperties writes straight into the
            // named controls that it creates.
            InitializeComponent();

            // !!! Prevent Window Auto size after load and always set it back to manual size.
            Loaded += (o, e) =>
            {
                // After the first layout the window keeps its current size. Later content changes,
                // such as a growing log, then no longer resize it.
                SizeToContent = SizeToContent.Manual;
            };

            // Saving on close keeps the user's edits even when no export was run.
            Closing += OnWindowClosing;

            AeModel = aeModel;

            // Runs after AeModel is assigned, since loading stores the deserialized options on the
            // model as well as in the controls.
            LoadExportProperties();
        }

        // this method will freeze the UI when running any export method
        private void RunExportBtn_Click(object sender, RoutedEventArgs e)
        {
            // The flag is only set inside the queued action, so it guards against clicks handled
            // while an export is already executing.
            if (CommandInProgress)
            {
                Log("Export already in progress...", LogType.Warning);
                return;
            }

            // save export properties in any case
            SaveExportProperties();

            // All solidworks interop code automational must be called from traditional main thread due to com.Activate() method invocation
            // Control VBA methods must be called from a different SW UI thread

            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                // The action runs later on this same UI thread, after the click handler has
                // returned. The window cannot respond while GatherExportData and RunExport work,
                // apart from any pumping they trigger.
                CommandInProgress = true;
                AeModel.GatherExportData();
                AeModel.RunExport();
                // Brings the form back to the front before the completion message box, because the
                // export may have activated other windows.
                Activate();
                MessageBox.Show("Export process finished!", "DORDEZA");
            })).Completed += delegate
            {
                // Runs once the queued operation has completed. This re-enables the Run button's
                // work for the next click.
                CommandInProgress = false;
            };
        }

        // for directory browse textbox
        private void DirectoryTextbox_DoubleClick(object sender, RoutedEventArgs e)
        {
            // Used by more than one folder box. The sender tells which text box receives the
            // chosen path.
            var currentTb = sender as TextBox;

            // By default the dialog starts in the folder of the root document. Text already in the
            // box takes priority over that.
            string initialPath = Path.GetDirectoryName(AeModel.RootDoc.PathName);
            
            if (!string.IsNullOrEmpty(currentTb.Text))
            {
                initialPath = currentTb.Text;
            }

            string result = ShowFolderSelectDialog(initialPath);

            // A cancelled dialog returns null, so the existing text is left unchanged.
            if (!string.IsNullOrEmpty(result))
            {
                currentTb.Text = result;
            }
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // save export properties to settings in case user just closes window
            SaveExportProperties();
        }

        private string ShowFolderSelectDialog(string initialPath)
        {
            // The dialog is owned by this WPF window through its native handle, so it stays modal
            // to the form.
            var result = new em.FolderSelectDialog
            {
                InitialDirectory = initialPath
            };

            if (result.ShowDialog(Helpers.GetWpfWindowHandle(this)))
            {
                // On confirmation, FileName holds the selected folder path. Any other result
                // returns null, which callers treat as "no change".
                return result.FileName;
            }

            return null;
        }

        /// <summary>
        /// Whatever flags are passed, the method builds all three option objects from the current
        /// controls and saves all of them.
        /// </summary>
        private void SaveExportProperties(bool part = true, bool assembly = true, bool drawing = true)
        {
            // The checkbox IsChecked value is a nullable bool. An indeterminate (null) state is
            // stored as false, so every format flag is a plain bool. Each format pairs an on/off
            // flag with its own output folder, next to the shared root folder.
            AeModel.PartExportOptions = new AdvancedExportOptions_PartDoc
            {
                RootExportDir = PartDirTb.Text,
                ExportReferencedDrawings = PartExportReferencedCb.IsChecked ?? false,
                ExportByCustomPropertyOnly = PartExportCustomPropOnlyCb.IsChecked ?? false,
                Parasolid = PartParasolidExportCb.IsChecked ?? false,
                ParasolidDir = PartParasolidDirTb.Text,
                Step203 = PartStep203ExportCb.IsChecked ?? false,
                Step203Dir = PartStep203DirTb.Text,
                Step214 = PartStep214ExportCb.IsChecked ?? false,
                Step214Dir = PartStep214DirTb.Text,
                IGES = PartIgesExportCb.IsChecked ?? false,
                IGESDir = PartIgesDirTb.Text,
                ACIS = PartAcisExportCb.IsChecked ?? false,
                ACISDir = PartAcisDirTb.Text,
                STL = PartStlExportCb.IsChecked ?? false,
                STLDir = PartStlDirTb.Text,
                MF3 = Part3mfExportCb.IsChecked ?? false,
                MF3Dir = Part3mfDirTb.Text,
                PDF3D = Part3dpdfExportCb.IsChecked ?? false,
                PDF3DDir = Part3dpdfDirTb.Text,
                EPRT = PartEdrwExportCb.IsChecked ?? false,
                EPRTDir = PartEdrwDirTb.Text
            };

            // Assembly options mirror the part options. They add an SLDPRT export with its own
            // folder, and use EASM where parts use EPRT.
            AeModel.AssemblyExportOptions = new AdvancedExportOptions_AssemDoc
            {
                RootExportDir = AssemDirTb.Text,
                ExportReferencedDrawings = AssemExportReferencedCb.IsChecked ?? false,
                ExportByCustomPropertyOnly = AssemExportCustomPropOnlyCb.IsChecked ?? false,
                Parasolid = AssemParasolidExportCb.IsChecked ?? false,
                ParasolidDir = AssemParasolidDirTb.Text,
                Step203 = AssemStep203ExportCb.IsChecked ?? false,
                Step203Dir = AssemStep203DirTb.Text,
                Step214 = AssemStep214ExportCb.IsChecked ?? false,
                Step214Dir = AssemStep214DirTb.Text,
                IGES = AssemIgesExportCb.IsChecked ?? false,
                IGESDir = AssemIgesDirTb.Text,
                ACIS = AssemAcisExportCb.IsChecked ?? false,
                ACISDir = AssemAcisDirTb.Text,
                STL = AssemStlExportCb.IsChecked ?? false,
                STLDir = AssemStlDirTb.Text,
                MF3 = Assem3mfExportCb.IsChecked ?? false,
                MF3Dir = Assem3mfDirTb.Text,
                PDF3D = Assem3dpdfExportCb.IsChecked ?? false,
                PDF3DDir = Assem3dpdfDirTb.Text,
                EASM = AssemEdrwExportCb.IsChecked ?? false,
                EASMDir = AssemEdrwDirTb.Text,
                SLDPRT = AssemSldprtExportCb.IsChecked ?? false,
                SLDPRTDir = AssemSldprtDirTb.Text

            };

            // Drawing options carry two behaviour flags, single-sheet files and searching
            // referenced documents, followed by flag and folder pairs for the image and CAD
            // formats.
            AeModel.DrawingExportOptions = new AdvancedExportOptions_DrawingDoc
            {
                RootExportDir = DrwDirTb.Text,
                ExportSheetAsSingleFile = DrwExportSingleSheetCb.IsChecked ?? false,
                SearchReferencedDocuments = DrwSearchRerferencedDocuments.IsChecked ?? false,
                PDF = DrwPdfExportCb.IsChecked ?? false,
                PDFDir = DrwPdfDirTb.Text,
                DWG = DrwDwgExportCb.IsChecked ?? false,
                DWGDir = DrwDwgDirTb.Text,
                DXF = DrwDxfExportCb.IsChecked ?? false,
                DXFDir = DrwDxfDirTb.Text,
                JPEG = DrwJpegExportCb.IsChecked ?? false,
                JPEGDir = DrwJpegDirTb.Text,
                TIF = DrwTifExportCb.IsChecked ?? false,
                TIFDir = DrwTifDirTb.Text,
                PNG = DrwPngExportCb.IsChecked ?? false,
                PNGDir = DrwPngDirTb.Text,
                EDRW = DrwEdrwExportCb.IsChecked ?? false,
                EDRWDir = DrwEdrwDirTb.Text
            };

            // Each option set is stored as a serialized string in user settings. Save writes them
            // to disk, so the next constructor run sees the same values.
            Properties.Settings.Default.AdvancedExportPartOptions = AeModel.PartExportOptions.SerializeOptions();
            Properties.Settings.Default.AdvancedExportAssemblyOptions = AeModel.AssemblyExportOptions.SerializeOptions();
            Properties.Settings.Default.AdvancedExportDrawingOptions = AeModel.DrawingExportOptions.SerializeOptions();
            Properties.Settings.Default.Save();
        }

        private void LoadExportProperties()
        {
            // When deserialization yields null, the options are rebuilt from the controls' initial
            // values and saved. That also assigns AeModel.PartExportOptions, so the model never
            // stays null.
            AeModel.PartExportOptions = AdvancedExportOptions_PartDoc.DeserializeOptions(Properties.Settings.Default.AdvancedExportPartOptions);

            if (AeModel.PartExportOptions == null)
            {
                // This also rewrites the assembly and drawing settings from the controls. Their
                // values are read back from settings in the steps below.
                SaveExportProperties(true, false, false);
            } 
            else
            {
                PartDirTb.Text = AeModel.PartExportOptions.RootExportDir;
                PartExportReferencedCb.IsChecked = AeModel.PartExportOptions.ExportReferencedDrawings;
                PartExportCustomPropOnlyCb.IsChecked = AeModel.PartExportOptions.ExportByCustomPropertyOnly;
                PartParasolidExportCb.IsChecked = AeModel.PartExportOptions.Parasolid;
                PartParasolidDirTb.Text = AeModel.PartExportOptions.ParasolidDir;
                PartStep203ExportCb.IsChecked = AeModel.PartExportOptions.Step203;
                PartStep203DirTb.Text = AeModel.PartExportOptions.Step203Dir;
                PartStep214ExportCb.IsChecked = AeModel.PartExportOptions.Step214;
                PartStep214DirTb.Text = AeModel.PartExportOptions.Step214Dir;
                PartIgesExportCb.IsChecked = AeModel.PartExportOptions.IGES;
                PartIgesDirTb.Text = AeModel.PartExportOptions.IGESDir;
                PartAcisExportCb.IsChecked = AeModel.PartExportOptions.ACIS;
                PartAcisDirTb.Text = AeModel.PartExportOptions.ACISDir;
                PartStlExportCb.IsChecked = AeModel.PartExportOptions.STL;
                PartStlDirTb.Text = AeModel.PartExportOptions.STLDir;
                Part3mfExportCb.IsChecked = AeModel.PartExportOptions.MF3;
                Part3mfDirTb.Text = AeModel.PartExportOptions.MF3Dir;
                Part3dpdfExportCb.IsChecked = AeModel.PartExportOptions.PDF3D;
                Part3dpdfDirTb.Text = AeModel.PartExportOptions.PDF3DDir;
                PartEdrwExportCb.IsChecked = AeModel.PartExportOptions.EPRT;
                PartEdrwDirTb.Text = AeModel.PartExportOptions.EPRTDir;
            }


            // Same pattern as for parts: restore into the controls, or rebuild and save from the
            // controls when nothing usable comes back.
            AeModel.AssemblyExportOptions = AdvancedExportOptions_AssemDoc.DeserializeOptions(Properties.Settings.Default.AdvancedExportAssemblyOptions);

            if (AeModel.AssemblyExportOptions == null)
            {
                SaveExportProperties(false, true, false);
            } 
            else
            {
                AssemDirTb.Text = AeModel.AssemblyExportOptions.RootExportDir;
                AssemExportReferencedCb.IsChecked = AeModel.AssemblyExportOptions.ExportReferencedDrawings;
                AssemExportCustomPropOnlyCb.IsChecked = AeModel.AssemblyExportOptions.ExportByCustomPropertyOnly;
                AssemParasolidExportCb.IsChecked = AeModel.AssemblyExportOptions.Parasolid;
                AssemParasolidDirTb.Text = AeModel.AssemblyExportOptions.ParasolidDir;
                AssemStep203ExportCb.IsChecked = AeModel.AssemblyExportOptions.Step203;
                AssemStep203DirTb.Text = AeModel.AssemblyExportOptions.Step203Dir;
                AssemStep214ExportCb.IsChecked = AeModel.AssemblyExportOptions.Step214;
                AssemStep214DirTb.Text = AeModel.AssemblyExportOptions.Step214Dir;
                AssemIgesExportCb.IsChecked = AeModel.AssemblyExportOptions.IGES;
                AssemIgesDirTb.Text = AeModel.AssemblyExportOptions.IGESDir;
                AssemAcisExportCb.IsChecked = AeModel.AssemblyExportOptions.ACIS;
                AssemAcisDirTb.Text = AeModel.AssemblyExportOptions.ACISDir;
                AssemStlExportCb.IsChecked = AeModel.AssemblyExportOptions.STL;
                AssemStlDirTb.Text = AeModel.AssemblyExportOptions.STLDir;
                Assem3mfExportCb.IsChecked = AeModel.AssemblyExportOptions.MF3;
                Assem3mfDirTb.Text = AeModel.AssemblyExportOptions.MF3Dir;
                Assem3dpdfExportCb.IsChecked = AeModel.AssemblyExportOptions.PDF3D;
                Assem3dpdfDirTb.Text = AeModel.AssemblyExportOptions.PDF3DDir;
                AssemEdrwExportCb.IsChecked = AeModel.AssemblyExportOptions.EASM;
                AssemEdrwDirTb.Text = AeModel.AssemblyExportOptions.EASMDir;
                AssemSldprtExportCb.IsChecked = AeModel.AssemblyExportOptions.SLDPRT;
                AssemSldprtDirTb.Text = AeModel.AssemblyExportOptions.SLDPRTDir;

            }

            // The drawing set is handled last. A null result here also re-saves the part and
            // assembly sets, which have already been placed in the controls.
            AeModel.DrawingExportOptions = AdvancedExportOptions_DrawingDoc.DeserializeOptions(Properties.Settings.Default.AdvancedExportDrawingOptions);

            if (AeModel.DrawingExportOptions == null)
            {
                SaveExportProperties(false, false, true);
            } 
            else
            {
                DrwDirTb.Text = AeModel.DrawingExportOptions.RootExportDir;
                DrwExportSingleSheetCb.IsChecked = AeModel.DrawingExportOptions.ExportSheetAsSingleFile;
                DrwSearchRerferencedDocuments.IsChecked = AeModel.DrawingExportOptions.SearchReferencedDocuments;
                DrwPdfExportCb.IsChecked = AeModel.DrawingExportOptions.PDF;
                DrwPdfDirTb.Text = AeModel.DrawingExportOptions.PDFDir;
                DrwDwgExportCb.IsChecked = AeModel.DrawingExportOptions.DWG;
                DrwDwgDirTb.Text = AeModel.DrawingExportOptions.DWGDir;
                DrwDxfExportCb.IsChecked = AeModel.DrawingExportOptions.DXF;
                DrwDxfDirTb.Text = AeModel.DrawingExportOptions.DXFDir;
                DrwJpegExportCb.IsChecked = AeModel.DrawingExportOptions.JPEG;
                DrwJpegDirTb.Text = AeModel.DrawingExportOptions.JPEGDir;
                DrwTifExportCb.IsChecked = AeModel.DrawingExportOptions.TIF;
                DrwTifDirTb.Text = AeModel.DrawingExportOptions.TIFDir;
                DrwPngExportCb.IsChecked = AeModel.DrawingExportOptions.PNG;
                DrwPngDirTb.Text = AeModel.DrawingExportOptions.PNGDir;
                DrwEdrwExportCb.IsChecked = AeModel.DrawingExportOptions.EDRW;
                DrwEdrwDirTb.Text = AeModel.DrawingExportOptions.EDRWDir;
            }
        }

        /// <summary>
        /// Appends one line to the log box. For example, "Export already in progress..." logged as
        /// a warning at 14:05:09 becomes "14:05:09 - Export already in progress..." followed by a
        /// newline, in gold.
        /// </summary>
        internal void Log(string message, LogType logType = LogType.Info, bool prependTimestamp = true)
        {
            if (prependTimestamp) message = DateTime.Now.ToString("HH:mm:ss") + " - " + message;
            // A message that already ends in a newline gets no second one, so each call adds
            // exactly one line.
            if (!message.EndsWith(Environment.NewLine)) message += Environment.NewLine;

            // An empty range at the document end. Setting its Text inserts the message there, and
            // the range then covers just that text, so the colour applies only to this message.
            TextRange tr = new TextRange(LogRtb.Document.ContentEnd, LogRtb.Document.ContentEnd);
            tr.Text = message;
            // A LogType value outside the three cases leaves the default foreground colour.
            switch (logType)
            {
                case LogType.Info:
                    tr.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Black);
                    break;

                case LogType.Warning:
                    tr.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Gold);
                    break;

                case LogType.Error:
                    tr.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.IndianRed);
                    break;

            }

            // Invoking an empty delegate at Background priority returns only after queued work of
            // higher priority, including rendering, has run. This lets the new line appear while a
            // long export keeps the UI thread busy.
            Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
            {
            }));
        }

    }
}
