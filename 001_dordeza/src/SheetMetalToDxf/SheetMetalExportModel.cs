using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace dordeza.SheetMetalToDxf
{
    public class SheetMetalExportModel
    {
        //******** Model Inputs ********
        public string UserOutputDir;
        public bool ToRelativeDir;
        public string OutputNameTemplate;
        public SheetMetalExportTo ExportTo;
        public int DxfExportFlags;

        // ** Privates
        private DordeZa UserAddin;
        private SheetMetalExportForm SheetMetalExportForm;
        private string ExportDotExt;
        private Dictionary<string, int> ExportedSheetMetalFiles = new Dictionary<string, int>();
        readonly string TempExportDir = Path.Combine(Path.GetTempPath(), "SheetMetalExport");

        public SheetMetalExportModel(DordeZa userAddin, SheetMetalExportForm smtdForm)
        {
            UserAddin = userAddin;
            SheetMetalExportForm = smtdForm;
        }

        public void RunSheetMetalExport()
        {
            // Try to validate inputs before starting
            if (!PreExportCheck()) return;

            SW_API.ModelDocument swModel = UserAddin.SWInstance.GetActiveDocument();
            var progress_bar = UserAddin.GetUserProgressBar();
            var selectedConfigNames = SheetMetalExportForm.configsClb.CheckedItems.OfType<string>().ToArray();
            // Counts are reset per run but shared across all configurations and components of the
            // run. The same name from two configurations therefore triggers the rename path.
            ExportedSheetMetalFiles = new Dictionary<string, int>();

            // The temp folder is emptied before and after each run so stale temp DXFs from an
            // earlier run cannot be moved into the output.
            Helpers.CleanUpDirectory(TempExportDir);
            Directory.CreateDirectory(TempExportDir);

            AddinExecutionHelper exec = new AddinExecutionHelper(UserAddin.SWInstance, swModel, true, true, true);
            try
            {
                // Run this operation for each of the selected configs
                progress_bar.Start(0, selectedConfigNames.Length, "SheetMetalExport...");
                for (int i = 0; i < selectedConfigNames.Length; i++)
                {
                    var configName = selectedConfigNames[i];
                    // A part is exported in the picked configuration. For an assembly, each
                    // component is exported in the configuration it references.
                    if (swModel.IsPart)
                        ExportPartFlatPatterns(swModel, configName, false);
                    else
                        ExportAssemblyFlatPatterns(swModel, configName);
                    progress_bar.UpdateProgress(i + 1);
                }
                SheetMetalExportForm.AddProgressText($"Sheet Metal Export completed.", true);
                MessageBox.Show($"Sheet Metal Export complete!", "SELDETOR Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            catch (Exception exce)
            {
                SheetMetalExportForm.AddProgressText("An error occured: " + exce.Message, true);
                MessageBox.Show("Export procedure failed!", "SELDETOR Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            // This runs after both success and the caught failure, so temp files, the progress bar
            // and the execution helper are released either way.
            Helpers.CleanUpDirectory(TempExportDir);
            progress_bar.End();
            exec.Dispose();
        }

        // Validate user inputs before starting
        private bool PreExportCheck()
        {
            // Check if current document is saved
            if ( String.IsNullOrEmpty(UserAddin.SWInstance.GetActiveDocument().PathName) )
            {
                SheetMetalExportForm.AddProgressText($"Active document must be saved to proceed.", true);
                return false;
            }

            // Check out directory existance
            if ( !ToRelativeDir )
            {
                // Directory.Exists is false for null or empty, so the order of these checks does
                // not change the result.
                if (!Directory.Exists(UserOutputDir) || String.IsNullOrEmpty(UserOutputDir))
                {
                    SheetMetalExportForm.AddProgressText($"The output directory is invalid.", true);
                    return false;
                }
            }

            // Check for name template
            if (String.IsNullOrEmpty(OutputNameTemplate))
            {
                SheetMetalExportForm.AddProgressText($"File name template must not be empty.", true);
                return false;
            }

            // Check for selected configurations
            if (SheetMetalExportForm.configsClb.CheckedItems.OfType<string>().ToArray().Length == 0)
            {
                SheetMetalExportForm.AddProgressText($"Please select at least one configuration.", true);
                return false;
            }

            // ExportDotExt is set only here, so every export depends on PreExportCheck passing
            // first.
            switch(ExportTo)
            {
                case SheetMetalExportTo.DXF:
                    ExportDotExt = ".dxf";
                    break;
                case SheetMetalExportTo.Step214:
                case SheetMetalExportTo.Step203:
                    ExportDotExt = ".step";
                    break;
                default:
                    // This is thrown before the try block in RunSheetMetalExport, so it is not
                    // reported through the progress text.
                    throw new Exception("Unknow format.");
            }
            return true;
        }

        // Retrieves all sheet metal feature data that has flat pattern
        private void RetrieveSheetMetalData(
            SW_API.PartDocument swPart, 
            out List<SheetMetalData> sheetMetals,
            out List<SW_API.Body> sheetMetalBodies)
        {
            sheetMetalBodies = new List<SW_API.Body>();
            sheetMetals = new List<SheetMetalData>();
            var activeConfigName = swPart.ActiveConfigurationName();
            SW_API.Feature swFeat = swPart.FirstFeature();
            while (swFeat != null)
            {
                if (SheetMetalExportForm.UserCanceled)
                    throw new Exception("Operation canceled by user");

                // Cast the feature to a body folder
                SW_API.BodyFolder swBodyFolder = swFeat.GetBodyFolderSpecificFeature();

                // Use GetNextFeature if the feature is not a body folder type
                if (swBodyFolder == null) { swFeat = swFeat.GetNext(); continue; }

                // Update cutlist, just in case
                swBodyFolder.UpdateCutList();

                // Use the GetNextFeature if the body folder is not a cut list type
                if (swBodyFolder.GetCutlistType() != SW_API.CutListType.SheetMetalCutlist) { swFeat = swFeat.GetNext(); continue; }

                // Getting the cutlist properties evaluated values at before getting the bodies
                // to prevent the property picker node to be rolledback
                Dictionary<string, string> sheetMetalProperties = new Dictionary<string, string>();
                var swCustProp = swFeat.GetCustomPropertyManager();
                var swFeatPropNames = swCustProp.GetNames();
                foreach (var prpName in swFeatPropNames) { if (swCustProp.TryGetEvaluatedValue(prpName, out string value)) { sheetMetalProperties[prpName] = value; } }

                foreach (SW_API.Body swBody in swBodyFolder.GetBodies())
                {
                    List<SW_API.Feature> swBodyFeatureList = swBody.GetFeatures();
                    // A body needs both features. Bodies lacking either are reported and left out
                    // of both lists, which keeps the two lists index-aligned.
                    SW_API.Feature swBodySheetMetalFeature = swBodyFeatureList.Find(f => { return f.TypeName == "SheetMetal"; });
                    SW_API.Feature swBodyFlatPatternFeature = swBodyFeatureList.Find(f => { return f.TypeName == "FlatPattern"; });

                    // Skip if no sheetmetal or flat pattern feature found
                    if (swBodySheetMetalFeature == null || swBodyFlatPatternFeature == null)
                    {
                        SheetMetalExportForm.AddProgressText($"Sheet Metal body {swBody.Name} must have both SheetMetal and FlatPattern feature", true);
                        continue;
                    }

                    SW_API.SheetMetalFeatureData swSheetMetalFeatureData = swBodySheetMetalFeature.GetSheetMetalFeatureData();
                    if (swSheetMetalFeatureData == null)
                        throw new Exception("Cannot retrieve sheetMetal feature data.");

                    // Get the body material, if empty get the part material
                    string matName = swBody.GetMaterialProperty(activeConfigName)[0];
                    if( String.IsNullOrEmpty(matName) )
                    {
                        matName = swPart.GetMaterialProperty(activeConfigName)[0];
                        if( String.IsNullOrEmpty(matName) )
                            matName = "UnknownMaterial";
                    }

                    // Create instance of sheetmetal feature. Required by formulas
                    SheetMetalData sheetMetal = new SheetMetalData
                    {
                        FileName = Path.GetFileNameWithoutExtension( swPart.FileName ),
                        ConfigurationName = activeConfigName,
                        BodyName = swBody.Name,
                        BodyMaterialName = matName,
                        BodyFolderName = swFeat.Name,
                        SheetMetalName = swBodySheetMetalFeature.Name,
                        SheetThickness = swPart.GetUserLengthUnit(swSheetMetalFeatureData.Thickness),
                        FlatPatternName = swBodyFlatPatternFeature.Name,
                        SheetMetalProperties = sheetMetalProperties
                    };

                    // Add properties evaluated values to sheet metal data
                    sheetMetals.Add(sheetMetal);
                    sheetMetalBodies.Add(swBody);
                }
                swFeat = swFeat.GetNext();
            }
        }

        /// <summary>
        /// Export flat patterns for each of an assembly's components.
        /// Does not export the flat pattern if the current component is an assembly.
        /// </summary>
        /// <param name="swModel"></param>
        /// <param name="configName"></param>
        private void ExportAssemblyFlatPatterns(SW_API.ModelDocument swModel, string configName)
        {
            // Switch configuration
            swModel.ShowConfiguration(configName);

            // Get the components and also the sub assemblies components
            // Iterate through the components
            foreach (SW_API.Component comp in (swModel as SW_API.AssemblyDocument).GetComponentList(false, subAsm: true))
            {
                if (SheetMetalExportForm.UserCanceled)
                    throw new Exception("Operation canceled by user");

                var compDoc = comp.ModelDocument as SW_API.ModelDocument;
                var compConf = comp.ReferencedConfiguration;
                // Get the current component document in the assembly
                if (compDoc == null) { throw new Exception("Could not retrieve component document " + comp.Name); }

                // Skip if current component is an assembly
                if ( compDoc.IsAssembly ) { continue; }

                // Export flat pattern
                ExportPartFlatPatterns(compDoc, compConf, true);
            }
        }

        private void ExportPartFlatPatterns(SW_API.ModelDocument swModel, string configName, bool closeAfter)
        {
            if (SheetMetalExportForm.UserCanceled)
                throw new Exception("Operation cancel by user.");

            // Activate the picked configuration of the document
            swModel.ShowConfiguration(configName);

            // Get sheet metal feature data from the document
            SW_API.PartDocument swPart = swModel as SW_API.PartDocument;

            // Try to get all sheetmetal data from the document
            RetrieveSheetMetalData(swPart, out List<SheetMetalData> sheetMetals, out List<SW_API.Body> sheetMetalBodies);

            // Open the document before eating the OutputNameTemplate to get the custom property
            swModel = UserAddin.SWInstance.OpenDoc2(swModel.PathName, configName, 1);
            swPart = swModel as SW_API.PartDocument;

            // Export the new dxf file or file to the form's output directory
            if (sheetMetals.Count != 0)
                ExportSheetMetalBodies(swPart, sheetMetals, sheetMetalBodies);
            else
                SheetMetalExportForm.AddProgressText( $"Configuration {configName} ({swModel.FileName}) does not have a flat pattern." + Environment.NewLine, true);

            // Assembly components are closed after export. The active part itself stays open.
            if (closeAfter)
                swModel.Close();
        }

        private void ExportSheetMetalBodies(SW_API.PartDocument swPart, List<SheetMetalData> sheetMetals, List<SW_API.Body> sheetMetalBodies)
        {
            // Get the folder to export the dxf to or use the user defined output folder
            string activeConfigName = swPart.ActiveConfigurationName();
            string outputDir = ToRelativeDir ? Path.GetDirectoryName(swPart.PathName) : this.UserOutputDir;
            bool exportToDxf = ExportTo == SheetMetalExportTo.DXF;

            // Export to temporary DXF files, one for each sheetmetal flat pattern
            // Multiple flat patterns are exported as "<flat pattern name> - tempDxf.DXF"
            bool isFlattenFolder = false;
            string dxfTempPath = "";
            if ( exportToDxf )
            {
                dxfTempPath = Path.Combine(TempExportDir, "tempDxf.DXF");
                // On failure every body of this configuration is skipped, and only a progress
                // message reports it.
                if (!PreExportTempDXFs(swPart, dxfTempPath, out isFlattenFolder))
                    return;
            }

            // EXPORT 2D
            // Iterate per exported flat pattern face
            for (int i = 0; i < sheetMetals.Count; i++)
            {
                if (this.SheetMetalExportForm.UserCanceled)
                    throw new Exception("Operation canceled by user");

                SheetMetalData sheetMetal = sheetMetals.ElementAt(i);
                var fpName = sheetMetal.FlatPatternName;
                var bodyFolder = sheetMetal.BodyFolderName;
                
                if (exportToDxf)
                {
                    // Prefix the filename with the flatpattern name and " - " only if the flattern model has a folder name or more than 1 flatpattern
                    string suffix = isFlattenFolder || sheetMetals.Count > 1 ? fpName + " - " : "";

                    // Point to the premade temporary dxf file
                    dxfTempPath = Path.Combine(Path.GetDirectoryName(dxfTempPath), suffix + "tempDxf.DXF");
                }

                // Modify the output file path and its parent folder in case of invalid characters
                string exportPath = EvaluateSheetMetalBodyNameTemplate(OutputNameTemplate, sheetMetal, swPart);
                // The template may contain directory separators, so one template can spread the
                // exports over subfolders of the output directory.
                exportPath = Path.Combine(outputDir, exportPath);
                // Normalising the path gives one key per file in ExportedSheetMetalFiles, even
                // when templates spell the same location differently.
                exportPath = Path.GetFullPath(exportPath);

                // Create the directory if it doesn't exists
                string exportPathDir = Path.GetDirectoryName(exportPath);
                if (!Directory.Exists(exportPathDir))
                    Directory.CreateDirectory(exportPathDir);

                // Decide what to do with an existing file
                if (ExportedSheetMetalFiles.TryGetValue(exportPath, out int exportedSheetCount))
                {
                    // Rename the already exported file with the new count
                    string oldName = exportPath + (exportedSheetCount > 1 ? "(" + exportedSheetCount.ToString() + ")" : "") + ExportDotExt;
                    exportedSheetCount++;
                    string newName = exportPath + (exportedSheetCount > 1 ? "(" + exportedSheetCount.ToString() + ")" : "") + ExportDotExt;
                    // A counted name left from an earlier run is replaced as the plain name is;
                    // declining skips this body.
                    if (!PromptToReplaceFile(newName))
                        continue;
                    ExportedSheetMetalFiles[exportPath] = exportedSheetCount; // Override the current count
                    File.Move(oldName, newName);

                    // This body's temp DXF has no destination on this branch and is removed so it
                    // cannot be picked up later.
                    if (exportToDxf)
                        File.Delete(dxfTempPath);

                    SheetMetalExportForm.AddProgressText($"{swPart.FileName}({activeConfigName}): {sheetMetal.BodyFolderName}-{exportedSheetCount} successfully processed." + Environment.NewLine, true);
                }
                // Write the file if the export path hasn't been hit before
                else
                {

                    string savePath = exportPath + ExportDotExt;
                    // Declining the overwrite skips this body and leaves its path unrecorded.
                    if (PromptToReplaceFile(savePath)){
                        if( exportToDxf )
                        {
                            File.Move(dxfTempPath, savePath);
                        }
                        else
                        {
                            // The index i is valid for sheetMetalBodies because both lists are
                            // filled together, one entry per accepted body.
                            var smBody = sheetMetalBodies.ElementAt(i);
                            // The temp part is named after the output file so concurrent names
                            // from the same part do not collide in the temp folder.
                            string tempSmPath = Path.Combine(TempExportDir, Path.GetFileNameWithoutExtension(exportPath) + ".sldprt");

                            if ( !swPart.SaveBodyToFile(smBody, tempSmPath, SW_API.SaveAsOptions.SaveAsOptions_Silent, SW_API.CutListTransferOptions.CutListProperties, false, ""))
                            {
                                throw new Exception("Failed to save body: " + smBody.Name);
                            }

                            // Open the exported sheet metal to export to step file
                            using (var smDoc = UserAddin.SWInstance.OpenDoc2(tempSmPath, "", 1))
                            {
                                SaveToStep(smDoc, savePath);
                                UserAddin.SWInstance.CloseDoc(smDoc.Title);
                            }
                            File.Delete(tempSmPath);
                        }
                        // The count starts at 1, and the file on disk carries no "(n)" part.
                        ExportedSheetMetalFiles.Add(exportPath, 1);
                        SheetMetalExportForm.AddProgressText($"{swPart.FileName}({activeConfigName}): {bodyFolder} successfully processed." + Environment.NewLine, true);
                    }
                }
            }
        }

        private bool PreExportTempDXFs(SW_API.PartDocument swPart, string dxfTempPath, out bool isFlattenFolder)
        {
            var fpName = swPart.FileName;
            var activeConfigName = swPart.ActiveConfigurationName();

            // Export the dxf file to temp directory
            if ( !swPart.ExportSheetMetalToDxf(dxfTempPath, activeConfigName, false, DxfExportFlags, out isFlattenFolder))
            {
                SheetMetalExportForm.AddProgressText($"Failed to export flat pattern dxf for configuration {activeConfigName} "
                    + $"({fpName}).", true);

                return false;
            }
            return true;
        }

        private void SaveToStep(SW_API.ModelDocument swPart, string stepPath)
        {
            // Cache the current user step export preference
            var currUserStepPref = UserAddin.SWInstance.GetUserPreferenceIntegerValue(SW_API.UserPreferenceIntegerValue.StepAP);

            // Set the export step preference based on user option
            switch (ExportTo)
            {
                case SheetMetalExportTo.Step214:
                    UserAddin.SWInstance.SetUserPreferenceIntegerValue(SW_API.UserPreferenceIntegerValue.StepAP, 214);
                    break;
                case SheetMetalExportTo.Step203:
                    UserAddin.SWInstance.SetUserPreferenceIntegerValue(SW_API.UserPreferenceIntegerValue.StepAP, 203);
                    break;

            }
            // Export the sheet metal bodies to the current directory
            swPart.SaveAs(stepPath, 3);

            // Restore the user preference for step
            UserAddin.SWInstance.SetUserPreferenceIntegerValue(SW_API.UserPreferenceIntegerValue.StepAP, currUserStepPref);
        }

        private string EvaluateSheetMetalBodyNameTemplate(string outputNameTemplate, SheetMetalData sheetMetalData, SW_API.PartDocument partDoc)
        {
            string outPath = outputNameTemplate;
            
            /* TEMPLATE NODES *
            [fn] - Filename
            [cfg] -  Configuration name
            [smbfn] - Sheetmetal body folder name
            [smbmn] - Sheetmetal body material name
            [smbt] - Sheetmetal body thickness
            [prp:<property_name>] - custom property
            [smbprp:<property_name>] - Custom properties from Cut-List folder
            */

            outPath = outPath.Replace("[fn]", sheetMetalData.FileName);
            outPath = outPath.Replace("[cfg]", sheetMetalData.ConfigurationName);
            outPath = outPath.Replace("[smbfn]", sheetMetalData.BodyFolderName);
            outPath = outPath.Replace("[smbmn]", sheetMetalData.BodyMaterialName);
            outPath = outPath.Replace("[smbt]", sheetMetalData.SheetThickness);

            // Custom property nodes
            Regex rgxPrpNodes = new Regex(@"\[prp:(.*?)\]");
            // The matches are collected from the string before any replacement. Replace then swaps
            // every occurrence of the same node at once.
            foreach (Match match in rgxPrpNodes.Matches(outPath))
            {
                string propName = match.Groups[1].ToString(); // Custom property name

                // Try to get config-level custom property, if not try to get file-level
                bool found = partDoc
                    .GetCustomPropertyManager(sheetMetalData.ConfigurationName)
                    .TryGetEvaluatedValue(propName, out string prpValue);
                if (!found)
                    found = partDoc
                        .GetCustomPropertyManager("")
                        .TryGetEvaluatedValue(propName, out prpValue);

                if (found)
                {
                    outPath = outPath.Replace("[prp:" + propName + "]", prpValue);
                }
                else
                {
                    SheetMetalExportForm.AddProgressText($"Part {sheetMetalData.FileName} (config: {sheetMetalData.ConfigurationName})"
                        + $" does not have '{propName}' property that was specified in the name template.", true);
                }
            }

            // Sheet metal cut-list properties.
            // The user must override the cut list property first in order for the default property to be retrieved (see SW's SolidWorks.Interop.sldworks/ICutListItem help page)
            // To retrieve cut-list properties of a cutlist item, you must access it via a sheet metal body folder (must be updated first with UpdateCutList method) and iterate its CutListItems
            // The files are exported on a per-body basis, so we do not need to account for other cut-list items (e.g. weldments). 
            Regex rgxSmbPrpNodes = new Regex(@"\[smbprp:(.*?)\]");
            foreach (Match match in rgxSmbPrpNodes.Matches(outPath))
            {
                string propName = match.Groups[1].ToString(); // Custom property name

                // The values come from the dictionary filled in RetrieveSheetMetalData, not from
                // the document, so they reflect the cut list at that time.
                if(sheetMetalData.SheetMetalProperties.TryGetValue(propName, out string prpValue))
                {
                    outPath = outPath.Replace("[smbprp:" + propName + "]", prpValue);
                }
                else
                {
                    SheetMetalExportForm.AddProgressText($"Sheet Metal {sheetMetalData.SheetMetalName}"
                        + $" does not have '{propName}' property that was specified in the name template.", true);
                }
            }

            // Clean up the filepath before saving
            outPath = outPath.Replace(":", String.Empty);
            outPath = Helpers.RemoveIlegalPathChars(outPath);

            return outPath;
        }

        private bool PromptToReplaceFile(string path)
        {
            // If the target does not exist, no prompt is shown. On Yes, the existing file is
            // deleted before the new one is placed.
            if (!File.Exists(path)) return true;

            // Prompt to overwrite a destination file
            if (MessageBox.Show($"Exported sheet metal file at {path} already exists. Overwrite?", "SELDETOR Tools", MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
            {
                File.Delete(path);
                return true;
            }
            return false;
        }
    }
}
