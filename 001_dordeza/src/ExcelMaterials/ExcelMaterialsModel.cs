/*
 * Moves material assignments between the active model document and Excel workbooks, with one sheet
 * for each configuration checked in the form's list. RetrieveMaterialDataFromSW fills
 * ActiveDocMaterials for each configuration, either from the part itself or from every unique
 * non-assembly component of an assembly. WriteRetrievedDataToExcel then renders that data through
 * the template built by PrepareExcelTemplate. In the other direction,
 * RetrieveMaterialDataFromExcel loads rows into SourceExcelMaterials keyed by sheet name, and
 * UpdateActiveDocumentFromRetrievedData applies them, changing only materials that differ. Each
 * write depends on its matching retrieve having run first, and IncludeBodies decides in both
 * directions whether body rows are read or applied.
 */
using EXCEL_API.Templates;
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using SW_API;

namespace dordeza.ExcelMaterials
{
    /// <summary>
    /// Keeps one set of per-configuration material rows for each direction, so a retrieve replaces
    /// only its own dictionary and leaves the other untouched.
    /// </summary>
    public class ExcelMaterialsModel
    {
        private DordeZa UserAddin;
        private UserProgressBar UserAddinProgressBar;
        private ExcelMaterialForm ExcelToolsForm;

        /// <summary>
        /// Read both when rows are collected and when they are applied, so it should have the same
        /// value for a retrieve and the write that follows it.
        /// </summary>
        internal bool IncludeBodies;
        /// <summary>
        /// Keyed by configuration name, with one list per checked configuration; it is rebuilt on
        /// every retrieve from the document.
        /// </summary>
        private Dictionary<string, List<MaterialData>> ActiveDocMaterials = new Dictionary<string, List<MaterialData>>();
        /// <summary>
        /// Keyed by sheet name, and the sheet names are the configuration names that
        /// PrepareExcelTemplate gave the sheets.
        /// </summary>
        private Dictionary<string, List<MaterialData>> SourceExcelMaterials = new Dictionary<string, List<MaterialData>>();

        public ExcelMaterialsModel(DordeZa userAddin, ExcelMaterialForm etForm)
        {
            this.UserAddin = userAddin;
            UserAddinProgressBar = userAddin.GetUserProgressBar();
            ExcelToolsForm = etForm;
        }

        internal void RetrieveMaterialDataFromSW()
        {
            // Starting from a fresh dictionary keeps a repeated retrieve from failing on Add with
            // a key that is already present.
            ActiveDocMaterials = new Dictionary<string, List<MaterialData>>();
            ModelDocument activeDoc = UserAddin.SWInstance.GetActiveDocument();
            UserProgressBar progressBar = UserAddin.GetUserProgressBar();
            foreach (string configName in ExcelToolsForm.configsClb.CheckedItems.OfType<string>().ToArray())
            {
                // Activates the configuration first so that the material queries that follow read
                // that configuration's state.
                activeDoc.ShowConfiguration(configName);
                if (activeDoc.IsPart)
                {
                    List<MaterialData> retMats = RetriveMaterialDataFromPart(activeDoc as PartDocument, configName);
                    ActiveDocMaterials.Add(configName, retMats);
                }
                else if (activeDoc.IsAssembly)
                {
                    AssemblyDocument asmDoc = activeDoc as AssemblyDocument;
                    List<Component> uniqueComps = asmDoc.GetUniqueComponents(false, true);
                    List<MaterialData> retMats = new List<MaterialData>();
                    foreach (Component comp in uniqueComps)
                    {
                        ModelDocument childSwModel = comp.ModelDocument;
                        // Components without a loaded model and sub-assembly models are skipped,
                        // so only part documents add rows.
                        if (childSwModel != null && !childSwModel.IsAssembly)
                        {
                            // Uses the component's own referenced configuration rather than the
                            // assembly's, so each row records the part configuration that is
                            // actually in use.
                            List<MaterialData> matCutListData = RetriveMaterialDataFromPart(childSwModel as PartDocument, comp.ReferencedConfiguration);
                            retMats.AddRange(matCutListData);
                        }
                    }
                    // All component rows for one assembly configuration are merged into a single
                    // list, which becomes one sheet.
                    ActiveDocMaterials.Add(configName, retMats);
                }
                else
                {
                    // Configurations processed before this point stay in ActiveDocMaterials.
                    throw new Exception("Unknown document type.");
                }

            }
        }

        internal void WriteRetrievedDataToExcel(string outputPath)
        {
            // Guards against writing before RetrieveMaterialDataFromSW, or after a retrieve that
            // produced no configurations.
            if (ActiveDocMaterials == null || ActiveDocMaterials.Count == 0)
            {
                throw new Exception("No existing data to write. Retrieve them from document first.");
            }

            // Sheets follow the configurations checked now; one that was not checked at retrieve
            // time gets a sheet with an empty table.
            ExcelTemplate excelTemplate = PrepareExcelTemplate(true);
            excelTemplate.Render2(outputPath);
        }

        /// <summary>
        /// Always returns the part-level row first, with an empty BodyName. When IncludeBodies is
        /// set, one row per visible body follows, so a part with two visible bodies yields three
        /// rows.
        /// </summary>
        private List<MaterialData> RetriveMaterialDataFromPart(PartDocument partDoc, string configName)
        {
            partDoc.ShowConfiguration(configName);

            List<MaterialData> retricedMats = new List<MaterialData>();

            //add data of the part
            string[] partMatName = partDoc.GetMaterialProperty(configName);

            // Index 0 of the material property array is treated as the material name and index 1
            // as the database, the same order CheckEqualMaterial compares.
            MaterialData mData = new MaterialData
            {
                PartName = partDoc.PartName,
                PartPath = partDoc.PathName,
                ReferencedConfiguration = configName,
                BodyName = "",
                MaterialName = partMatName[0],
                MaterialDatabase = partMatName[1],
            };

            retricedMats.Add(mData);

            if (!IncludeBodies)
            {
                return retricedMats;
            }

            List<Body> bodies = partDoc.GetAllVisibleBodies();
            foreach (Body body in bodies)
            {
                string[] bodyMatName = body.GetMaterialProperty(configName);

                MaterialData bodyMData = new MaterialData
                {
                    PartName = partDoc.PartName,
                    PartPath = partDoc.PathName,
                    ReferencedConfiguration = configName,
                    BodyName = body.Name,
                    MaterialName = bodyMatName[0],
                    MaterialDatabase = bodyMatName[1],
                };
                retricedMats.Add(bodyMData);
            }

            return retricedMats;
        }

        /// <summary>
        /// Reads a workbook back using the same layout that the write uses.
        /// </summary>
        internal void RetrieveMaterialDataFromExcel(string excelSourcePath)
        {
            // Passing false builds empty tables, one sheet per currently checked configuration,
            // ready to be filled from the source file.
            ExcelTemplate excelTemplateSource = PrepareExcelTemplate(false);

            excelTemplateSource.SetRowsDataFromSource<MaterialData>(excelSourcePath);

            //resolve the list of materials from the excel 
            SourceExcelMaterials = new Dictionary<string, List<MaterialData>>();

            foreach (SheetTemplate st in excelTemplateSource.Sheets)
            {
                // Rows are produced by the column setters of PrepareTableTemplate, which is why
                // they can be cast back to MaterialData.
                List<MaterialData> convMats = st.Table.RowsData.Cast<MaterialData>().ToList();
                SourceExcelMaterials.Add(st.SheetName, convMats);
            }
        }

        /// <summary>
        /// Applies SourceExcelMaterials to the active document, one checked configuration at a
        /// time.
        /// </summary>
        internal void UpdateActiveDocumentFromRetrievedData()
        {
            //check part compatible and ready to update
            ModelDocument activeDoc = UserAddin.SWInstance.GetActiveDocument();

            foreach (string configName in ExcelToolsForm.configsClb.CheckedItems.OfType<string>().ToArray())
            {
                activeDoc.ShowConfiguration(configName);

                // Throws at the first checked configuration that has no sheet; configurations
                // already updated keep their changes.
                if (!SourceExcelMaterials.ContainsKey(configName))
                {
                    throw new Exception("Source excel does not contain data for selected config: " + configName);
                }

                if (activeDoc.IsPart)//part
                {
                    PartDocument partDoc = activeDoc as PartDocument;
                    UpdatePartMaterialData(partDoc, configName, SourceExcelMaterials[configName]);
                }

                else if (activeDoc.IsAssembly)//assembly
                {
                    AssemblyDocument asmDoc = activeDoc as AssemblyDocument;

                    List<Component> uniqueComps = asmDoc.GetUniqueComponents(false, true);
                    foreach (Component childComp in uniqueComps)
                    {
                        ModelDocument childSwModel = childComp.ModelDocument;

                        if (childSwModel != null && !childSwModel.IsAssembly)
                        {

                            // Rows are matched on the PartName and Configuration columns, so
                            // editing those cells in the workbook moves a row to another part or
                            // configuration.
                            Func<MaterialData, bool> matchFunction = cmd => cmd.PartName.Equals(childSwModel.PartName) &&
                                                                           cmd.ReferencedConfiguration.Equals(childComp.ReferencedConfiguration);

                            // A component with no matching rows receives an empty list, and
                            // UpdatePartMaterialData then changes nothing on it.
                            List<MaterialData> matMatches = SourceExcelMaterials[configName].FindAll(cmd => matchFunction(cmd));

                            // Updates the component's referenced configuration, the same one the
                            // matched rows were filtered on.
                            UpdatePartMaterialData(childSwModel as PartDocument, childComp.ReferencedConfiguration, matMatches);
                        }
                    }
                }
                else
                {
                    throw new Exception("Unknown document type.");
                }
            }
        }

        /// <summary>
        /// Row lookups use Find, so when a part or body name appears more than once only the first
        /// matching row is applied.
        /// </summary>
        private void UpdatePartMaterialData(PartDocument partDoc, string configName, List<MaterialData> partMatsData)
        {
            partDoc.ShowConfiguration(configName);

            //handle main material data
            var partMatData = partMatsData.Find(pm => string.IsNullOrEmpty(pm.BodyName));
            if (partMatData != null)
            {
                //check if current part mat has same data
                string[] currentPartMats = partDoc.GetMaterialProperty(configName);
                // Writes only when the name or database differs, so rows that are unchanged
                // produce no progress messages.
                if (!CheckEqualMaterial(partMatData, currentPartMats))
                {
                    //remove material
                    partDoc.SetMaterialProperty(configName, "", "");

                    ///set material
                    if (partDoc.SetMaterialProperty(configName, partMatData.MaterialDatabase, partMatData.MaterialName))
                    {
                        ExcelToolsForm.AddProgressText("Material updated for part " + partDoc.PartName, true);
                    }
                    else
                    {
                        ExcelToolsForm.AddProgressText("Could not set material for part " + partDoc.PartName, true);
                    }
                }
            }

            //handle body material data
            if (!IncludeBodies)
            {
                return;
            }
            var partBodies = partDoc.GetAllVisibleBodies();

            foreach (Body body in partBodies)
            {
                // Body rows are matched on body name alone, within the rows already selected for
                // this part.
                MaterialData bodyMatData = partMatsData.Find(pmd => pmd.BodyName.Equals(body.Name));
                if (bodyMatData != null)
                {
                    //check if current part mat has same data
                    string[] currentBodyMats = body.GetMaterialProperty(configName);
                    if (!CheckEqualMaterial(bodyMatData, currentBodyMats))
                    {
                        ///set material
                        if (body.SetMaterialProperty(configName, bodyMatData.MaterialDatabase, bodyMatData.MaterialName))
                        {
                            ExcelToolsForm.AddProgressText("Material updated for body " + body.Name + " at " + partDoc.PartName + ".", true);
                        }
                        else
                        {
                            ExcelToolsForm.AddProgressText("Could not set material for body " + body.Name + " at " + partDoc.PartName + ".", true);
                        }
                    }
                }
            }
        }

        private bool CheckEqualMaterial(MaterialData newMatData, string[] existingMatData)
        {
            // Uses ordinal string equality, so a null cell value and an empty current value count
            // as different and lead to a write.
            return (existingMatData[0] == newMatData.MaterialName && existingMatData[1] == newMatData.MaterialDatabase);
        }

        #region Connection with caddy excel templates
        /// <summary>
        /// Builds one sheet per checked configuration. Cells A1 to B2 hold the document path and
        /// the configuration name, and each sheet gets its own table from PrepareTableTemplate.
        /// </summary>
        private ExcelTemplate PrepareExcelTemplate(bool populateTableData)
        {
            ModelDocument activeDoc = UserAddin.SWInstance.GetActiveDocument();
            string[] configs = ExcelToolsForm.configsClb.CheckedItems.OfType<string>().ToArray();
            // The sheet array follows the order of the checked items, so sheet i is configuration
            // i.
            SheetTemplate[] sheets = new SheetTemplate[configs.Count()];
            for (int i = 0; i < configs.Count(); i++)
            {
                string configName = configs[i];
                SheetTemplate cutListSheet = new SheetTemplate
                {
                    SheetName = configName,
                    IsLastActiveSheet = false,
                    CustomData = new KeyDataTemplate[]{ new KeyDataTemplate(){ HeaderPos = "A-1",
                                                                               HeaderValue = "Document path:",
                                                                               DataPos = "B-1",
                                                                               HeaderAutoFit = false,
                                                                               DataValue = activeDoc.PathName,
                                                                               DataAutoFit = false},
                                                        new KeyDataTemplate(){ HeaderPos = "A-2",
                                                                               HeaderValue = "Configuration:",
                                                                               DataPos = "B-2",
                                                                               HeaderAutoFit = false,
                                                                               DataValue = configName,
                                                                               DataAutoFit = false}
                                                      },
                    Table = PrepareTableTemplate(),
                };

                // Rows are attached only when writing and only for configurations that were
                // retrieved, so the other sheets keep empty tables.
                if(populateTableData && ActiveDocMaterials.ContainsKey(configName))
                {
                    cutListSheet.Table.RowsData = ActiveDocMaterials[configName];
                }

                sheets[i] = cutListSheet;
            }

            ExcelTemplate retSheet = new ExcelTemplate
            {
                Sheets = sheets
            };
            return retSheet;
        }


        /// <summary>
        /// Headers sit in row 5 and data starts at A6, with six text-formatted ("@") columns. Each
        /// column pairs a getter and a setter on one MaterialData property, so reading and writing
        /// share a single layout. Every lambda casts the row to MaterialData, so rows of any other
        /// type fail the cast.
        /// </summary>
        private TableTemplate PrepareTableTemplate()
        {
            return new TableTemplate()
            {
                FirstDataCell = "A-6",
                Headers = new TableHeaderTemplate[]
                {
                        new TableHeaderTemplate(){
                            Position = "A-5",
                            Value = "Part name",
                            NumberFormat = "@",
                            ValueGetter = (object row) => { return ((MaterialData)row).PartName; },
                            ValueSetter = (object row, string value) => { ((MaterialData)row).PartName = value; }},
                        new TableHeaderTemplate(){
                            Position = "B-5",
                            Value = "Configuration",
                            NumberFormat = "@",
                            ValueGetter = (object row) => { return ((MaterialData)row).ReferencedConfiguration; },
                            ValueSetter = (object row, string value) => { ((MaterialData)row).ReferencedConfiguration = value; }},
                        new TableHeaderTemplate(){
                            Position = "C-5",
                            Value = "Body Name",
                            NumberFormat = "@",
                            ValueGetter = (object row) => { return ((MaterialData)row).BodyName; },
                            ValueSetter = (object row, string value) => { ((MaterialData)row).BodyName = value; }},
                        new TableHeaderTemplate(){
                            Position = "D-5",
                            Value = "Material Database",
                            NumberFormat = "@",
                            ValueGetter = (object row) => { return ((MaterialData)row).MaterialDatabase; },
                            ValueSetter = (object row, string value) => { ((MaterialData)row).MaterialDatabase = value; }},
                        new TableHeaderTemplate(){
                            Position = "E-5",
                            Value = "Material Name",
                            NumberFormat = "@",
                            ValueGetter = (object row) => { return ((MaterialData)row).MaterialName; },
                            ValueSetter = (object row, string value) => { ((MaterialData)row).MaterialName = value; }},
                        new TableHeaderTemplate(){
                            Position = "F-5",
                            Value = "Part Path",
                            NumberFormat = "@",
                            ValueGetter = (object row) => { return ((MaterialData)row).PartPath; },
                            ValueSetter = (object row, string value) => { ((MaterialData)row).PartPath = value; }},

                }
            };
        }
        #endregion
    }

    /// <summary>
    /// One row per part or per body; an empty BodyName marks the part-level material.
    /// </summary>
    public class MaterialData
    {
        public string BodyName { get; set; }
        public string PartName { get; set; }
        public string ReferencedConfiguration { get; set; }
        public string MaterialDatabase { get; set; }
        public string MaterialName { get; set; }
        public string PartPath { get; set; }
    }
}
