/*
 * Exports each weldment cut-list body as its own STEP or Parasolid file, either for the chosen
 * configurations of the active part or for every part component of the active assembly.
 * RunWeldmentExport first validates the settings through PreExportCheck, which also fixes the file
 * extension. For each configuration, RetrieveWeldmentData walks the feature tree and returns body
 * descriptions paired with bodies by index. ExportWeldmentBodies then saves each body to a
 * temporary part, converts that part to the target format and deletes it. Output names come from a
 * placeholder template resolved by EvaluateWeldmentBodyNameTemplate, and ExportedWeldmentFiles,
 * reset on every run, counts names already written so repeats get a numbered suffix.
 */
using Microsoft.Extensions.Logging;
using SW_API;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace dordeza.WeldmentToStep
{
    public class WeldmentExportModel
    {
        /// <summary>
        /// Document type code passed to OpenDoc2 when ExportPartWeldments reopens a part by path.
        /// </summary>
        private const int PartDocumentType = 1;
        /// <summary>
        /// Options value passed to SaveAs for both the STEP save in SaveToStep and the Parasolid
        /// save.
        /// </summary>
        private const int SaveAsSilentCopy = 3;

        /// <summary>
        /// Read only when RelativeDir is false; the constructor presets it to the active document's
        /// folder when that document has a path.
        /// </summary>
        public string UserOutputDir;
        /// <summary>
        /// When true, each file is written next to its own part file instead of into UserOutputDir,
        /// and PreExportCheck skips the directory check.
        /// </summary>
        public bool RelativeDir;
        /// <summary>
        /// Supports the placeholders [fn], [cfg], [wbfn], [wbmn], [prp:name] and [wldprp:name],
        /// which are resolved in EvaluateWeldmentBodyNameTemplate.
        /// </summary>
        public string OutputNameTemplate;
        public WeldmentExportTo ExportTo;

        private DordeZa UserAddin;
        private WeldmentExportForm WeldmentExportForm;
        /// <summary>
        /// PreExportCheck sets this to .step or .x_t and it is appended to every output path, so it
        /// only holds a value once that check has passed.
        /// </summary>
        private string ExportDotExt;

        /// <summary>
        /// Keys are full output paths without extension; the value is how many bodies were written
        /// under that name this run, where 1 means the plain name and 2 or more means a suffix such
        /// as (2).
        /// </summary>
        private Dictionary<string, int> ExportedWeldmentFiles = new Dictionary<string, int>();

        private readonly string TempExportDir = Path.Combine(Path.GetTempPath(), "SheetMetalExport");

        public WeldmentExportModel(DordeZa userAddin, WeldmentExportForm smtdForm)
        {
            UserAddin = userAddin;
            WeldmentExportForm = smtdForm;
            // This replaces the field initializer, so the folder actually used is WeldmentExport
            // under the system temp path.
            TempExportDir = Path.Combine(Path.GetTempPath(), "WeldmentExport");

            // An unsaved document has an empty path, so UserOutputDir stays unset here.
            string openedPath = UserAddin.SWInstance.GetActiveDocument().PathName;
            if (!string.IsNullOrEmpty(openedPath))
            {
                UserOutputDir = Path.GetDirectoryName(openedPath);
            }
        }

        public void RunWeldmentExport()
        {
            // Validation failures are reported on the form and end the run before any folder or
            // file is touched.
            if (!PreExportCheck())
            {
                return;
            }

            UserProgressBar pb = UserAddin.GetUserProgressBar();
            ModelDocument curModelDoc = UserAddin.SWInstance.GetActiveDocument();
            string[] chosenConfigNames = WeldmentExportForm.configsClb.CheckedItems.OfType<string>().ToArray();
            // Resetting the map makes suffix numbering start over for each run.
            ExportedWeldmentFiles = new Dictionary<string, int>();
            // The temp folder is wiped and recreated so leftover parts from earlier runs can't
            // collide with new temporary names.
            Helpers.CleanUpDirectory(TempExportDir);
            Directory.CreateDirectory(TempExportDir);

            using (var helper = new AddinExecutionHelper(UserAddin.SWInstance, curModelDoc, true, true, true))
            {
                try
                {
                    pb.Start(0, chosenConfigNames.Length, "WeldmentExport...");
                    for (int i = 0; i < chosenConfigNames.Length; i++)
                    {
                        string configName = chosenConfigNames[i];
                        // A part exports its own bodies in each chosen configuration; otherwise
                        // every part component is exported in the configuration that component
                        // references, and the chosen name only picks the assembly configuration
                        // shown.
                        if (curModelDoc.IsPart)
                        {
                            ExportPartWeldments(curModelDoc, configName, false);
                        }
                        else
                        {
                            ExportAssemblyWeldments(curModelDoc, configName);
                        }
                        // Progress counts configurations, not bodies, matching the 0 to
                        // chosenConfigNames.Length range given to Start.
                        pb.UpdateProgress(i + 1);
                    }
                    WeldmentExportForm.AddProgressText("Weldment Export completed.", nextLines: true);
                    MessageBox.Show("Weldment export complete!", "IB-CADDY Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
                catch (Exception ex)
                {
                    WeldmentExportForm.AddProgressText("An error occured: " + ex.Message, nextLines: true);
                    MessageBox.Show("Export procedure failed!", "IB-CADDY Tools - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
                // These two calls come after the try/catch, so the temp folder is cleared and the
                // progress bar ends whether the export succeeded or threw.
                Helpers.CleanUpDirectory(TempExportDir);
                pb.End();
            }
        }

        private bool PreExportCheck()
        {
            if (string.IsNullOrEmpty(UserAddin.SWInstance.GetActiveDocument().PathName))
            {
                WeldmentExportForm.AddProgressText("Active document must be saved to proceed.", nextLines: true);
                return false;
            }
            if (!RelativeDir)
            {
                if (!Directory.Exists(UserOutputDir) || string.IsNullOrEmpty(UserOutputDir))
                {
                    WeldmentExportForm.AddProgressText("The output directory is invalid.", nextLines: true);
                    return false;
                }
            }
            if (string.IsNullOrEmpty(OutputNameTemplate))
            {
                WeldmentExportForm.AddProgressText("File name template must not be empty.", nextLines: true);
                return false;
            }
            if (WeldmentExportForm.configsClb.CheckedItems.OfType<string>().ToArray().Length == 0)
            {
                WeldmentExportForm.AddProgressText("Please select at least one configuration.", nextLines: true);
                return false;
            }
            // The format is checked last, and an unknown one throws instead of returning false;
            // that exception escapes, because RunWeldmentExport calls this check outside its try
            // block.
            switch (ExportTo)
            {
                case WeldmentExportTo.Step214:
                case WeldmentExportTo.Step203:
                    ExportDotExt = ".step";
                    break;
                case WeldmentExportTo.Parasolid:
                    ExportDotExt = ".x_t";
                    break;
                default:
                    throw new Exception("Unknow format.");
            }
            return true;
        }

        /// <summary>
        /// Returns two parallel lists in which entry i of weldments describes body i of
        /// weldmentBodies; ExportWeldmentBodies relies on that index pairing, so both must always
        /// be added to together.
        /// </summary>
        private void RetrieveWeldmentData(PartDocument swPart, out List<WeldmentData> weldments,
            out List<Body> weldmentBodies)
        {
            string activeConfigName = swPart.ActiveConfigurationName();
            weldmentBodies = new List<Body>();
            weldments = new List<WeldmentData>();

            Feature firstFeature = swPart.FirstFeature();
            while (firstFeature != null)
            {
                // Cancellation is polled once per feature, so a long feature tree can still be
                // stopped.
                if (WeldmentExportForm.UserCanceled)
                {
                    throw new Exception("Operation canceled by user");
                }

                BodyFolder swBodyFolder = firstFeature.GetBodyFolderSpecificFeature();

                if (swBodyFolder == null)
                {
                    firstFeature = firstFeature.GetNext();
                    continue;
                }

                // Only solid-body and weldment cut-list folders are considered; every other folder
                // type is skipped.
                if (!(swBodyFolder.Type == BodyFolderType.SolidBodyFolder ||
                      swBodyFolder.Type == BodyFolderType.WeldmentCutListFolder))
                {
                    firstFeature = firstFeature.GetNext();
                    continue;
                }

                // The cut list is refreshed before its bodies and properties are read.
                swBodyFolder.UpdateCutList();
                List<Body> currentFolderBodies = swBodyFolder.GetBodies();
                // Only folders whose cut-list type is weldment add entries, so a part with no
                // weldment cut list yields two empty lists.
                if (swBodyFolder.GetCutlistType() == CutListType.WeldmentCutList)
                {
                    // One dictionary is built per cut-list folder and shared by every body in it;
                    // a property whose evaluated value can't be read is left out.
                    var wldFeatureProperties = new Dictionary<string, string>();
                    CustomPropertyManager wldmntCustProps = firstFeature.GetCustomPropertyManager();
                    foreach (string propName in wldmntCustProps.GetNames())
                    {
                        string evaluatedVal;
                        if (wldmntCustProps.TryGetEvaluatedValue(propName, out evaluatedVal))
                        {
                            wldFeatureProperties[propName] = evaluatedVal;
                        }
                    }

                    for (var j = 0; j < currentFolderBodies.Count; j++)
                    {
                        Body currBody = currentFolderBodies[j];
                        WeldmentData weldData = new WeldmentData();
                        weldData.FileName = Path.GetFileNameWithoutExtension(swPart.FileName);
                        weldData.ConfigurationName = activeConfigName;
                        weldData.BodyName = currBody.Name;
                        weldData.WeldmentFolderName = firstFeature.Name;
                        weldData.WeldmentProperties = wldFeatureProperties;

                        // Material falls back from the body to the part in this configuration and
                        // then to UnknownMaterial, so [wbmn] never resolves to an empty name.
                        string bodyMaterialName = currBody.GetMaterialProperty(activeConfigName)[0];

                        if (string.IsNullOrEmpty(bodyMaterialName))
                        {
                            bodyMaterialName = swPart.GetMaterialProperty(activeConfigName)[0];

                            if (string.IsNullOrEmpty(bodyMaterialName))
                            {
                                bodyMaterialName = "UnknownMaterial";
                            }
                        }

                        weldData.BodyMaterialName = bodyMaterialName;
                        weldments.Add(weldData);
                        weldmentBodies.Add(currBody);
                    }
                }

                firstFeature = firstFeature.GetNext();
            }
        }

        /// <summary>
        /// Shows the chosen assembly configuration, then exports weldments from each component's
        /// document in that component's referenced configuration.
        /// </summary>
        private void ExportAssemblyWeldments(ModelDocument swModel, string configName)
        {
            swModel.ShowConfiguration(configName);

            var entireAssemblyComponentList = ((AssemblyDocument)swModel).GetComponentList(false, true);

            foreach (var comp in entireAssemblyComponentList)
            {
                ModelDocument refModel = comp.ModelDocument;
                string refModConfigName = comp.ReferencedConfiguration;
                // A component without a loaded document throws, which aborts the whole run through
                // RunWeldmentExport's catch.
                if (refModel == null)
                {
                    throw new Exception("Could not retrieve component document " + comp.Name);
                }
                // Subassembly components are skipped; only part components are exported.
                if (refModel.IsAssembly)
                {
                    continue;
                }
                // closeAfter is true here, so each component document is closed after its export.
                ExportPartWeldments(refModel, refModConfigName, true);
            }
        }

        private void ExportPartWeldments(ModelDocument swModel, string configName, bool closeAfter)
        {
            if (WeldmentExportForm.UserCanceled)
            {
                throw new Exception("Operation canceled by user");
            }

            var swPart = swModel as PartDocument;
            // Weldment data is gathered after switching to the requested configuration, so names,
            // properties and material lookups use that configuration.
            swPart.ShowConfiguration(configName);
            RetrieveWeldmentData(swPart, out List<WeldmentData> weldments, out List<Body> weldmentBodies);
            // The part is then opened by path in that configuration, and the returned handle is
            // used for the export and the later Close.
            swModel = UserAddin.SWInstance.OpenDoc2(swModel.PathName, configName, PartDocumentType);
            swPart = swModel as PartDocument;
            if (weldments.Count == 0)
            {
                WeldmentExportForm.AddProgressText(
                    $"Configuration {configName} ({swModel.FileName}) does not have any weldments." +
                    Environment.NewLine,
                    nextLines: true);
            }
            else
            {
                ExportWeldmentBodies(swPart, weldments, weldmentBodies);
            }
            // Only assembly components are closed; the active part stays open.
            if (closeAfter)
            {
                swModel.Close();
            }
        }

        private void ExportWeldmentBodies(PartDocument swPart, List<WeldmentData> weldments, List<Body> weldmentBodies)
        {
            string activeConfigName = swPart.ActiveConfigurationName();
            // RelativeDir uses the folder of the part being exported, which for an assembly is
            // each component's own folder.
            string outputDir = RelativeDir ? Path.GetDirectoryName(swPart.PathName) : UserOutputDir;

            for (var i = 0; i < weldments.Count; i++)
            {
                if (WeldmentExportForm.UserCanceled)
                {
                    throw new Exception("Operation canceled by user");
                }

                WeldmentData weld = weldments.ElementAt(i);
                Body bdy = weldmentBodies.ElementAt(i);
                string stepFilename = EvaluateWeldmentBodyNameTemplate(OutputNameTemplate, weld, swPart);
                stepFilename = Path.Combine(outputDir, stepFilename);
                // GetFullPath normalizes the combined path, so the same target written in
                // different ways maps to a single dictionary key.
                stepFilename = Path.GetFullPath(stepFilename);
                string stepDirectory = Path.GetDirectoryName(stepFilename);
                // A template that yields a subfolder gets that folder created before saving.
                if (!Directory.Exists(stepDirectory))
                {
                    Directory.CreateDirectory(stepDirectory);
                }

                // Example: the first body named X is written as X.step and stored with count 1;
                // the next body with that name gives oldPath X.step and newPath X(2).step, and a
                // third gives X(2).step and X(3).step.
                if (ExportedWeldmentFiles.TryGetValue(stepFilename, out int fCount))
                {
                    string oldPath = stepFilename + (fCount > 1 ? "(" + fCount + ")" : "") + ExportDotExt;
                    fCount++;
                    string newPath = stepFilename + (fCount > 1 ? "(" + fCount + ")" : "") + ExportDotExt;
                    // A counted name left from an earlier run is replaced as the plain name is;
                    // declining skips this body.
                    if (!PromptToReplaceFile(newPath))
                    {
                        continue;
                    }
                    ExportedWeldmentFiles[stepFilename] = fCount;
                    File.Move(oldPath, newPath);

                    WeldmentExportForm.AddProgressText(
                        string.Format("{0}({1}): {2} ({3}) successfully processed.", swPart.FileName, activeConfigName, weld.BodyName, fCount) +
                        Environment.NewLine, nextLines: true);
                }
                else
                {
                    // The branch for the first time this name appears in the run; a file already
                    // on disk is replaced only if the user agrees.
                    string path = stepFilename + ExportDotExt;
                    bool savePath = PromptToReplaceFile(path);
                    if (savePath)
                    {
                        // The temporary part is named after the output file, so two bodies
                        // resolving to the same name would reuse one temp path.
                        string tempPartName = Path.Combine(TempExportDir, Path.GetFileNameWithoutExtension(stepFilename) + ".sldprt");
                        // A failed body save throws, which ends the whole run rather than skipping
                        // the body.
                        if (!swPart.SaveBodyToFile(bdy, tempPartName, SaveAsOptions.SaveAsOptions_Silent, CutListTransferOptions.Update, false, ""))
                        {
                            throw new Exception("Failed to save body: " + bdy.Name);
                        }

                        using (ModelDocument exportedSwPart = UserAddin.SWInstance.OpenDoc(tempPartName, "", true, false))
                        {
                            // This repeats the format choice from PreExportCheck, so the default
                            // case is only reached with a format that check would already have
                            // rejected.
                            switch (ExportTo)
                            {
                                case WeldmentExportTo.Step214:
                                case WeldmentExportTo.Step203:
                                    SaveToStep(exportedSwPart, path);
                                    break;
                                case WeldmentExportTo.Parasolid:
                                    exportedSwPart.SaveAs(path, SaveAsSilentCopy);
                                    break;
                                default:
                                    throw new Exception("Unknown format.");
                            }
                            // The converted document is closed by title before the using block
                            // disposes its handle.
                            UserAddin.SWInstance.CloseDoc(exportedSwPart.Title);
                        }
                        // The temporary part is deleted only after it is closed, so the file is no
                        // longer held open by the session.
                        File.Delete(tempPartName);
                        // Recording count 1 marks the plain name as taken, so the next body with
                        // the same name takes the suffix branch.
                        ExportedWeldmentFiles[stepFilename] = 1;

                        WeldmentExportForm.AddProgressText(
                            swPart.FileName + "(" + activeConfigName + "): " + weld.BodyName +
                            " successfully processed." + Environment.NewLine, nextLines: true);
                    }                    
                }
            }
        }

        /// <summary>
        /// Switches the STEP protocol preference to 214 or 203 for this save only, then restores
        /// the user's earlier value after SaveAs.
        /// </summary>
        private void SaveToStep(ModelDocument swPart, string stepPath)
        {
            int savedStepVersion = UserAddin.SWInstance.GetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP);
            switch (ExportTo)
            {
                case WeldmentExportTo.Step214:
                    UserAddin.SWInstance.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, 214);
                    break;
                case WeldmentExportTo.Step203:
                    UserAddin.SWInstance.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, 203);
                    break;
            }
            swPart.SaveAs(stepPath, SaveAsSilentCopy);
            UserAddin.SWInstance.SetUserPreferenceIntegerValue(UserPreferenceIntegerValue.StepAP, savedStepVersion);
        }

        /// <summary>
        /// Example: with the template "[fn]-[wbfn]", the file Frame and the folder Cut-List-Item1,
        /// the name becomes Frame-Cut-List-Item1 before the illegal characters are removed.
        /// </summary>
        private string EvaluateWeldmentBodyNameTemplate(string outputNameTemplate,
            WeldmentData weldmentData, PartDocument partDoc)
        {
            string stepFilename = outputNameTemplate;
            stepFilename = stepFilename.Replace("[fn]", weldmentData.FileName);
            stepFilename = stepFilename.Replace("[cfg]", weldmentData.ConfigurationName);
            stepFilename = stepFilename.Replace("[wbfn]", weldmentData.WeldmentFolderName);
            stepFilename = stepFilename.Replace("[wbmn]", weldmentData.BodyMaterialName);

            // Each [prp:name] is looked up first in the configuration's custom properties and then
            // in the file-level ones through the manager with an empty name.
            Regex regex = new Regex(@"\[prp:(.*?)\]");
            foreach (Match match in regex.Matches(stepFilename))
            {
                string prpVal;
                string prpName = match.Groups[1].ToString();
                bool retVal = partDoc.GetCustomPropertyManager(weldmentData.ConfigurationName).TryGetEvaluatedValue(prpName, out prpVal);
                if (!retVal)
                {
                    retVal = partDoc.GetCustomPropertyManager("").TryGetEvaluatedValue(prpName, out prpVal);
                }

                if (retVal)
                {
                    stepFilename = stepFilename.Replace(("[prp:" + prpName + "]"), prpVal);
                }
                else
                {
                    WeldmentExportForm.AddProgressText(
                        "Part " + weldmentData.FileName + " (config: " + weldmentData.ConfigurationName +
                        ") does not have '" + prpName + "' property that was specified in the name template.",
                        nextLines: true);
                }
            }

            // [wldprp:name] resolves from the cut-list folder's evaluated properties gathered in
            // RetrieveWeldmentData, not from the part.
            Regex regex1 = new Regex(@"\[wldprp:(.*?)\]");
            foreach (Match match in regex1.Matches(stepFilename))
            {
                string prpVal;
                string prpName = match.Groups[1].ToString();
                if (weldmentData.WeldmentProperties.TryGetValue(prpName, out prpVal))
                {
                    stepFilename = stepFilename.Replace(("[wldprp:" + prpName + "]"), prpVal);
                }
                else
                {
                    WeldmentExportForm.AddProgressText(
                        "Weldment " + weldmentData.WeldmentFolderName + " does not have '" + prpName +
                        "' property that was specified in the name template.",
                        nextLines: true);
                }
            }

            // Colons are stripped separately, before the helper removes the other illegal path
            // characters.
            stepFilename = stepFilename.Replace(":", string.Empty);
            stepFilename = Helpers.RemoveIlegalPathChars(stepFilename);
            return stepFilename;
        }

        /// <summary>
        /// Returns true at once when no file exists. If the user answers Yes, the old file is
        /// deleted before the new one is written, so declining keeps it untouched and the caller
        /// skips that body.
        /// </summary>
        private bool PromptToReplaceFile(string path)
        {
            if (!File.Exists(path))
            {
                return true;
            }
            if (MessageBox.Show(
                    $"Exported sheet metal file at {path} already exists. Overwrite?",
                    "IB-CADDY Tools",
                    MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
            {
                File.Delete(path);
                return true;
            }
            return false;
        }
    }
}
