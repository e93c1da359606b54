/*
 * Exports a root model, and for an assembly each unique component, to the formats chosen in three
 * option objects, along with drawings that reference those models. GatherExportData must run
 * first. It walks the root and then the components through GatherModelExportData, which filters by
 * an Export custom property, finds referenced drawings and fills ExportData. Meanwhile
 * ProcessedHashes stops any model or drawing from being listed twice. RunExport then walks
 * ExportData, opening each model in its recorded configuration in ExportPart or ExportAssembly and
 * each drawing in ExportDrawing, which passes sheets to ExportDrawingSheets. Every format save has
 * its own try block, so one failure is logged and the others continue.
 */
using System.Collections.Generic;
using System.IO;
using SW_API;
using DMAPI = SW_API.DocumentManager;
using SWD = SW_API.DrawingDocument;

namespace dordeza.AdvancedExport
{
    public class AdvancedExporter
    {
        /// <summary>
        /// Window created by the constructor and given this exporter; every step reports progress
        /// and errors through its Log method.
        /// </summary>
        internal AdvancedExportForm MainForm;
        internal SldWorks SwApp;
        /// <summary>
        /// Document that was active when the exporter was built: gathering starts here, its folder
        /// is always searched for drawings, and it is the one model left open after export.
        /// </summary>
        internal ModelDocument RootDoc;

        /// <summary>
        /// The three option sets are not assigned in this class and must be set before
        /// GatherExportData, which reads all three.
        /// </summary>
        internal AdvancedExportOptions_PartDoc PartExportOptions;
        internal AdvancedExportOptions_AssemDoc AssemblyExportOptions;
        internal AdvancedExportOptions_DrawingDoc DrawingExportOptions;

        /// <summary>
        /// Work list built by gathering, with one entry per model and configuration in the order
        /// they were found.
        /// </summary>
        internal List<AdvancedExporterData> ExportData = new List<AdvancedExporterData>();
        /// <summary>
        /// Holds string hash codes of path plus configuration for models and of path alone for
        /// drawings; an item whose hash is already present is skipped.
        /// </summary>
        internal HashSet<int> ProcessedHashes = new HashSet<int>();

        /// <summary>
        /// Captures the active document and opens the form; the form is shown before its parent
        /// handle is set to the host main window.
        /// </summary>
        public AdvancedExporter(SldWorks swApp)
        {
            SwApp = swApp;
            RootDoc = SwApp.GetActiveDocument();

            MainForm = new AdvancedExportForm(this);
            MainForm.Show();
            Helpers.SetWpfParentWindowHandle(MainForm, SwApp.GetMainHWnd());
        }

        /// <summary>
        /// Rebuilds both collections from scratch, so calling it again discards earlier results.
        /// Errors are logged with their stack trace and then rethrown to the caller.
        /// </summary>
        public void GatherExportData()
        {
            try
            {
                MainForm.Log("Gathering export data...", AdvancedExportForm.LogType.Info, true);

                ExportData = new List<AdvancedExporterData>();
                ProcessedHashes = new HashSet<int>();

                // Gather data for root document
                GatherModelExportData(RootDoc);

                // Gather data for referenced documents
                if (RootDoc.IsAssembly)
                {
                    // Components are gathered after the root, so RunExport handles the root entry
                    // first; a part root yields only its own entry.
                    GatherAssemlyExportData();
                }

                // The count mixes models and drawings because both share ProcessedHashes. Example:
                // a root assembly, two unique parts and one drawing, none filtered out, logs 4.
                MainForm.Log($"{ProcessedHashes.Count} documents will be processed for export.", AdvancedExportForm.LogType.Info, true);
            }
            catch (System.Exception e)
            {
                MainForm.Log("Gather data error: " + e.Message + System.Environment.NewLine + e.StackTrace, AdvancedExportForm.LogType.Error, true);
                throw e;
            }
        }

        /// <summary>
        /// Adds one entry for a model and the given configuration (else its active one), skipping
        /// duplicates and, when filtering is on, documents without Export=Yes.
        /// </summary>
        public void GatherModelExportData(ModelDocument swDoc, string configuration = null)
        {
            string filePath = swDoc.PathName;
            // A null configuration falls back to the active one, which is how the root document is
            // always gathered.
            string config = configuration ?? swDoc.ActiveConfigurationName();
            bool isPart = swDoc.IsPart;
            // Tying the key to the configuration makes the same file in two configurations two
            // entries, for example bolt.sldprt with M6 and with M8.
            int hash = (filePath + config).GetHashCode();

            // Skip if doc has been processed for export
            if (ProcessedHashes.Contains(hash))
                return;

            // This Document Manager document answers both the custom property check and the
            // drawing lookup below.
            DMAPI.Document doc = new DMAPI.Document(filePath, true);

            // Skip when exporting by custom property and custom property not exist
            if ((PartExportOptions.ExportByCustomPropertyOnly && isPart)
                || (AssemblyExportOptions.ExportByCustomPropertyOnly && !isPart))
            {
                // The configuration-specific property is tried first; the document-level property
                // is consulted only if that check fails.
                var hasCustomprop = doc.CheckCustomPropertyExist("Export", "Yes", DMAPI.CustomPropertyLevel.ConfigurationSpecific, new List<string> { config });
                if (!hasCustomprop)
                    hasCustomprop = doc.CheckCustomPropertyExist("Export", "Yes", DMAPI.CustomPropertyLevel.Document, null);
                // A rejected model is never hashed, so a component that appears several times is
                // checked again each time, and its drawings are not searched.
                if (!hasCustomprop)
                    return;
            }

            // Add doc to export data
            var exportData = new AdvancedExporterData
            {
                FilePath = filePath,
                Configuration = config,
                DocumentType = isPart ? DocumentTypes.PART : DocumentTypes.ASSEMBLY,
            };

            // Gether drawings
            var gatherDrawings = (isPart && PartExportOptions.ExportReferencedDrawings)
                || (!isPart && AssemblyExportOptions.ExportReferencedDrawings);
            // The model-type flag decides the search; the root's folder and this model's folder
            // are always searched.
            if (gatherDrawings)
            {
                // Look for referenced drawings in  folder of root doc and all referenced docs
                var dirs = new List<string> {
                    Path.GetDirectoryName(RootDoc.PathName),
                    Path.GetDirectoryName(doc.FullName) };

                // When searching referenced drawings also look into referenced document paths
                if (DrawingExportOptions.SearchReferencedDocuments)
                {
                    // The search path preference is a semicolon list and each piece becomes
                    // another folder; an empty preference adds one empty entry.
                    var referencedDirs = SwApp.GetUserPreferenceStringValue(UserPreferenceStringValue.FileSearchPath).Split(';');
                    dirs.AddRange(referencedDirs);
                }

                foreach (var drawingPath in doc.GetReferencedDrawings(dirs))
                {
                    // A drawing is keyed by its path alone, so a drawing that references several
                    // gathered models is attached to whichever model finds it first and is
                    // exported once.
                    var drawingHash = drawingPath.GetHashCode();
                    if (!ProcessedHashes.Contains(drawingHash))
                    {
                        ProcessedHashes.Add(drawingHash);
                        exportData.ReferencedDrawings.Add(drawingPath);
                    }
                }
            }

            // Model hash and entry are added only after the filter and drawing search succeed.
            ProcessedHashes.Add(hash);
            ExportData.Add(exportData);
        }

        public void GatherAssemlyExportData()
        {
            // Arguments false and true are passed as given; each component carries the
            // configuration it references, so one part used in two configurations gives two
            // entries.
            var comps = (RootDoc as AssemblyDocument).GetUniqueComponents(false, true);
            foreach (var comp in comps)
            {
                ModelDocument swDoc = comp.ModelDocument;
                GatherModelExportData(swDoc, comp.ReferencedConfiguration);
            }
        }

        /// <summary>
        /// Handles entries in gathering order inside one AddinExecutionHelper scope, which is
        /// disposed even if an export throws. Unlike gathering, errors are logged and not rethrown,
        /// so the entries left in the loop are skipped but the caller carries on.
        /// </summary>
        public void RunExport()
        {
            try
            {
                MainForm.Log("Runing export process...", AdvancedExportForm.LogType.Info, true);

                using (new AddinExecutionHelper(SwApp, null, true, false, false))
                {
                    foreach (var item in ExportData)
                    {
                        if (item.DocumentType == DocumentTypes.PART)
                        {
                            // Model formats and drawings are decided separately, so a part with no
                            // model format selected still has its drawings exported.
                            if (PartExportOptions.HasAnyExport())
                                ExportPart(item.FilePath, item.Configuration);

                            // ReferencedDrawings was filled only if this flag was set during
                            // gathering; otherwise it is empty and the loop does nothing.
                            if (PartExportOptions.ExportReferencedDrawings && DrawingExportOptions.HasAnyExport())
                            {
                                foreach (var dwgPath in item.ReferencedDrawings)
                                    ExportDrawing(dwgPath);
                            }
                        }

                        if (item.DocumentType == DocumentTypes.ASSEMBLY)
                        {
                            if (AssemblyExportOptions.HasAnyExport())
                                ExportAssembly(item.FilePath, item.Configuration);

                            if (AssemblyExportOptions.ExportReferencedDrawings && DrawingExportOptions.HasAnyExport())
                            {
                                foreach (var dwgPath in item.ReferencedDrawings)
                                    ExportDrawing(dwgPath);
                            }
                        }
                    }

                    MainForm.Log("Export process finished.", AdvancedExportForm.LogType.Info, true);
                }
            }
            catch (System.Exception e)
            {
                MainForm.Log("Export error: " + e.Message + System.Environment.NewLine + e.StackTrace, AdvancedExportForm.LogType.Error, true);
            }
        }

        /// <summary>
        /// Activates the part, shows the recorded configuration, then saves each selected format to
        /// RootExportDir plus the format subfolder plus the part's base name.
        /// </summary>
        public void ExportPart(string path, string config)
        {
            MainForm.Log("Processing part at " + path, AdvancedExportForm.LogType.Info, true);

            var partRootExportDir = PartExportOptions.RootExportDir;

            using (var swDoc = SwApp.ActivateDoc(path, false, 1))
            {
                // Every save comes after this switch. Output names carry no configuration, so two
                // configurations of one part map to the same path, for example bolt.x_t for both
                // M6 and M8.
                swDoc.ShowConfiguration(config);

                if (PartExportOptions.Parasolid)
                {
                    try
                    {
                        // Example: root D:\out, ParasolidDir xt and file bolt.sldprt give
                        // D:\out\xt\bolt.x_t; a null subfolder makes Path.Combine throw, which is
                        // caught and logged.
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.ParasolidDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".x_t");
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                    }
                    catch { MainForm.Log("Error when saving to Parasolid (.x_t). ", AdvancedExportForm.LogType.Info, true); }
                }

                if (PartExportOptions.Step203)
                {
                    try
                    {
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.Step203Dir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".step");
                        // The StepAP preference is read, set to 203 for the save and written back,
                        // so the user's setting returns after a successful save.
                        var initialStepFormat = SwApp.GetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP);

                        SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, 203);
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                        SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, initialStepFormat);
                    }
                    catch { MainForm.Log("Error when saving to Step AP203 (.step)", AdvancedExportForm.LogType.Info, true); }
                }

                if (PartExportOptions.Step214)
                {
                    try
                    {
                        // Same .step name as the AP203 output; only Step203Dir and Step214Dir keep
                        // the two files apart.
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.Step214Dir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".step");
                        var initialStepFormat = SwApp.GetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP);

                        SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, 214);
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                        SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, initialStepFormat);
                    }
                    catch { MainForm.Log("Error when saving to Step AP214 (.step)", AdvancedExportForm.LogType.Info, true); }
                }

                if (PartExportOptions.IGES)
                {
                    try
                    {
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.IGESDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".igs");
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                    }
                    catch { MainForm.Log("Error when saving to IGES (.igs)", AdvancedExportForm.LogType.Info, true); }
                }

                if (PartExportOptions.ACIS)
                {
                    try
                    {
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.ACISDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".sat");
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                    }
                    catch { MainForm.Log("Error when saving to ACIS (.sat)", AdvancedExportForm.LogType.Info, true); }
                }

                if (PartExportOptions.PDF3D)
                {
                    try
                    {
                        // The _3d suffix goes after the base name, so bolt.sldprt gives
                        // bolt_3d.pdf.
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.PDF3DDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + "_3d.pdf");

                        // PDF export data from the host is switched to 3D and passed to SaveAs3,
                        // whereas the other SaveAs3 calls pass null.
                        var exportData = SwApp.GetExportPdfData();
                        exportData.ExportAs3D = true;

                        swDoc.SaveAs3(filePath, 3, 0, exportData, 0);
                    }
                    catch { MainForm.Log("Error when saving to 3D PDF (.pdf)", AdvancedExportForm.LogType.Info, true); }
                }

                if (PartExportOptions.EPRT)
                {
                    try
                    {
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.EPRTDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".eprt");
                        // eDrawings, STL and 3MF go through SaveAs with no extra export data.
                        swDoc.SaveAs(filePath, 3);
                    }
                    catch { MainForm.Log("Error when saving to eDrawings part (.eprt)", AdvancedExportForm.LogType.Info, true); }
                }

                if (PartExportOptions.STL)
                {
                    try
                    {
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.STLDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".stl");
                        swDoc.SaveAs(filePath, 3);
                    }
                    catch { MainForm.Log("Error when saving to STL (.stl)", AdvancedExportForm.LogType.Info, true); }
                }

                if (PartExportOptions.MF3)
                {
                    try
                    {
                        var filePath = Path.Combine(partRootExportDir, PartExportOptions.MF3Dir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".3mf");
                        swDoc.SaveAs(filePath, 3);
                    }
                    catch { MainForm.Log("Error when saving to 3MF (.3mf)", AdvancedExportForm.LogType.Info, true); }
                }

                // The root document stays open because the user started from it; every other model
                // is closed once its saves finish.
                if (swDoc.PathName != RootDoc.PathName)
                {
                    swDoc.CloseAndDispose();
                }
            }
        }

        /// <summary>
        /// Follows the same sequence as ExportPart using the assembly options, adding eDrawings
        /// assembly and single-part outputs in place of the eDrawings part.
        /// </summary>
        public void ExportAssembly(string path, string config)
        {
            MainForm.Log("Processing assembly at " + path, AdvancedExportForm.LogType.Info, true);

            var assemblyRootExportDir = AssemblyExportOptions.RootExportDir;

            using (var swDoc = SwApp.ActivateDoc(path, false, 1))
            {
                swDoc.ShowConfiguration(config);

                if (AssemblyExportOptions.Parasolid)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.ParasolidDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".x_t");
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                    }
                    catch { MainForm.Log("Error when saving to Parasolid (.x_t)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.Step203)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.Step203Dir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".step");
                        var initialStepFormat = SwApp.GetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP);

                        SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, 203);
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                        SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, initialStepFormat);
                    }
                    catch { MainForm.Log("Error when saving to Step AP203 (.step)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.Step214)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.Step214Dir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".step");
                        var initialStepFormat = SwApp.GetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP);

                        SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, 214);
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                        SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, initialStepFormat);
                    }
                    catch { MainForm.Log("Error when saving to Step AP214 (.step)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.IGES)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.IGESDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".igs");
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                    }
                    catch { MainForm.Log("Error when saving to IGES (.igs)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.ACIS)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.ACISDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".sat");
                        swDoc.SaveAs3(filePath, 3, 0, null, 0);
                    }
                    catch { MainForm.Log("Error when saving to ACIS (.sat)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.PDF3D)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.PDF3DDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + "_3d.pdf");

                        var exportData = SwApp.GetExportPdfData();
                        exportData.ExportAs3D = true;

                        swDoc.SaveAs3(filePath, 3, 0, exportData, 0);
                    }
                    catch { MainForm.Log("Error when saving to 3D PDF (.pdf)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.EASM)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.EASMDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".easm");
                        swDoc.SaveAs(filePath, 3);
                    }
                    catch { MainForm.Log("Error when saving to eDrawings assembly (.easm)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.SLDPRT)
                {
                    try
                    {
                        // The part file is named after the assembly, so asm1.sldasm gives
                        // asm1.sldprt in SLDPRTDir.
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.SLDPRTDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".sldprt");
                        swDoc.SaveAs(filePath, 3);
                    }
                    catch { MainForm.Log("Error when saving to SOLIDWORKS part (.sldprt)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.STL)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.STLDir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".stl");
                        swDoc.SaveAs(filePath, 3);
                    }
                    catch { MainForm.Log("Error when saving to STL (.stl)", AdvancedExportForm.LogType.Info, true); }
                }

                if (AssemblyExportOptions.MF3)
                {
                    try
                    {
                        var filePath = Path.Combine(assemblyRootExportDir, AssemblyExportOptions.MF3Dir, Path.GetFileNameWithoutExtension(swDoc.FileName) + ".3mf");
                        swDoc.SaveAs(filePath, 3);
                    }
                    catch { MainForm.Log("Error when saving to 3MF (.3mf)", AdvancedExportForm.LogType.Info, true); }
                }

                if (swDoc.PathName != RootDoc.PathName)
                {
                    swDoc.CloseAndDispose();
                }
            }
        }

        /// <summary>
        /// Opens the drawing, passes it to ExportDrawingSheets either whole under its own name or
        /// one sheet at a time, and closes it.
        /// </summary>
        public void ExportDrawing(string path)
        {
            MainForm.Log("Processing referenced drawing " + (DrawingExportOptions.ExportSheetAsSingleFile ? " (all sheets combined)" : " (each sheet separately)") + " at " + path + ".", AdvancedExportForm.LogType.Info, true);

            using (var swDoc = SwApp.OpenDoc2(path, "", 3))
            {
                SWD swDrwDoc = swDoc as SWD;

                if (!DrawingExportOptions.ExportSheetAsSingleFile)
                {
                    // The whole drawing is saved under its base name, so frame.slddrw gives
                    // frame.pdf; the early return skips the sheet loop.
                    ExportDrawingSheets(swDrwDoc, Path.GetFileNameWithoutExtension(swDrwDoc.FileName));
                    swDoc.CloseAndDispose();
                    return;
                }

                // Argument false is passed as given; each returned sheet is handled on its own
                // below.
                var sheets = swDrwDoc.GetSheets(false);

                foreach (var sheet in sheets)
                {
                    // Each sheet is copied into a new drawing and that drawing's sheet named
                    // Sheet1 is deleted, so the saved file keeps just the copied sheet.
                    var newDrwDoc = SwApp.NewDrawing(null);
                    swDrwDoc.CopySheet(sheet, newDrwDoc, "temp", false);
                    newDrwDoc.DeleteSheet("Sheet1");

                    // The sheet name is appended, so sheet Sheet2 of frame.slddrw becomes
                    // frame_Sheet2 before the extension.
                    ExportDrawingSheets(newDrwDoc, Path.GetFileNameWithoutExtension(swDrwDoc.FileName) + "_" + sheet.Name);
                    // The temporary drawing is closed after each sheet, so at most one extra
                    // drawing is open at a time.
                    newDrwDoc.CloseAndDispose();
                }

                swDoc.CloseAndDispose();
            }
        }

        /// <summary>
        /// The filename has no extension; each selected format adds its own and saves into
        /// RootExportDir combined with that format's subfolder.
        /// </summary>
        public void ExportDrawingSheets(SWD drwDoc, string filename)
        {
            var rootExportDir = DrawingExportOptions.RootExportDir;

            if (DrawingExportOptions.PDF)
            {
                try
                {
                    // Example: root D:\out, PDFDir pdf and filename frame_Sheet2 give
                    // D:\out\pdf\frame_Sheet2.pdf.
                    var filePath = Path.Combine(rootExportDir, DrawingExportOptions.PDFDir, filename + ".pdf");

                    var exportData = SwApp.GetExportPdfData();
                    exportData.ExportAs3D = false;
                    // Both 3D export and viewing after saving are turned off here before the data
                    // goes to SaveAs3.
                    exportData.ViewPdfAfterSaving = false;

                    drwDoc.SaveAs3(filePath, 3, 0, exportData, 0);
                }
                catch { MainForm.Log("Error when saving to PDF (.pdf)", AdvancedExportForm.LogType.Info, true); }
            }

            if (DrawingExportOptions.DWG)
            {
                try
                {
                    // The DxfVersion preference is saved, changed for this save and restored
                    // afterwards; the DXF block below repeats the same steps for its own save.
                    var initialDWGVersion = SwApp.GetUserPreferenceIntegerValue(UserPreferenceIntegerValue.DxfVersion);
                    SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.DxfVersion, 2);

                    var filePath = Path.Combine(rootExportDir, DrawingExportOptions.DWGDir, filename + ".dwg");
                    drwDoc.SaveAs3(filePath, 3, 0, null, 0);
                    SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.DxfVersion, initialDWGVersion);
                }
                catch { MainForm.Log("Error when saving to DWG (.dwg)", AdvancedExportForm.LogType.Info, true); }
            }

            if (DrawingExportOptions.DXF)
            {
                try
                {
                    var initialDWGVersion = SwApp.GetUserPreferenceIntegerValue(UserPreferenceIntegerValue.DxfVersion);
                    SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.DxfVersion, 2);

                    var filePath = Path.Combine(rootExportDir, DrawingExportOptions.DXFDir, filename + ".dxf");
                    drwDoc.SaveAs3(filePath, 3, 0, null, 0);
                    SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.DxfVersion, initialDWGVersion);
                }
                catch { MainForm.Log("Error when saving to DXF (.dxf)", AdvancedExportForm.LogType.Info, true); }
            }

            if (DrawingExportOptions.JPEG)
            {
                try
                {
                    var filePath = Path.Combine(rootExportDir, DrawingExportOptions.JPEGDir, filename + ".jpg");
                    drwDoc.SaveAs3(filePath, 3, 0, null, 0);
                }
                catch { MainForm.Log("Error when saving to JPEG (.jpg)", AdvancedExportForm.LogType.Info, true); }
            }

            if (DrawingExportOptions.TIF)
            {
                try
                {
                    var filePath = Path.Combine(rootExportDir, DrawingExportOptions.TIFDir, filename + ".tif");
                    drwDoc.SaveAs3(filePath, 3, 0, null, 0);
                }
                catch { MainForm.Log("Error when saving to TIF (.tif)", AdvancedExportForm.LogType.Info, true); }
            }

            if (DrawingExportOptions.PNG)
            {
                try
                {
                    var filePath = Path.Combine(rootExportDir, DrawingExportOptions.PNGDir, filename + ".png");
                    drwDoc.SaveAs3(filePath, 3, 0, null, 0);
                }
                catch { MainForm.Log("Error when saving to PNG (.png)", AdvancedExportForm.LogType.Info, true); }
            }

            if (DrawingExportOptions.EDRW)
            {
                try
                {
                    // The eDrawings file version preference is saved, changed for this save and
                    // restored after a successful save.
                    var initialEDrawingsVersion = SwApp.GetUserPreferenceIntegerValue(UserPreferenceIntegerValue.EDrawingsFileVersion);
                    SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.EDrawingsFileVersion, 2);

                    var filePath = Path.Combine(rootExportDir, DrawingExportOptions.EDRWDir, filename + ".edrw");
                    drwDoc.SaveAs3(filePath, 3, 0, null, 0);
                    SwApp.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.EDrawingsFileVersion, initialEDrawingsVersion);
                }
                catch { MainForm.Log("Error when saving to eDrawings (.edrw)", AdvancedExportForm.LogType.Info, true); }
            }
        }
    }
}
