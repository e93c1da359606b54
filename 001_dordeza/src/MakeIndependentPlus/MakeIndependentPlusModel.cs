/*
 * Plans and carries out making a selected assembly component independent, together with copies of
 * the files that reference it. The constructor records the active document and the selected
 * component, then shows the form modally, and the form calls back into RetrieveData,
 * RunMakeIndependent and Save. RetrieveData walks from the selected component up toward the root,
 * adding a row for each component and for each file a where-used search finds under
 * WorkingDirectory, then orders the rows by level, highest first. RunMakeIndependent makes
 * component rows independent at their new paths and copies where-used files, repointing each
 * copy's reference to the component's new path. InitVaultView chooses the PDM vault, if any, for
 * WorkingDirectory.
 */
using dordeza.MakeIndependentPlus;
using PDM_API;
using SW_API;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Document = SW_API.DocumentManager.Document;

namespace dordeza.MakeIndependentPlus
{
    class MakeIndependentPlusModel
    {
        readonly SldWorks SwApp;
        readonly ModelDocument RootDoc;
        /// <summary>
        /// Selected top level component
        /// </summary>
        readonly Component SelectedComp;
        PdmVault PdmVault;
        string PdmVaultName;

        internal string WorkingDirectory;

        internal String[] CustomProperties;
        internal ClearCustomProps CustomPropertiesOpt;
        //Internal
        internal Action<string, MessageType> StatusChange { get; set; }

        /// <summary>
        /// With nothing selected, it reports the problem and returns without a form; otherwise it
        /// returns only after the dialog closes.
        /// </summary>
        internal MakeIndependentPlusModel(SldWorks swApp)
        {
            SwApp = swApp;
            RootDoc = SwApp.GetActiveDocument();
            SelectedComp = RootDoc.SelectionManager.GetSelectedComponent(1, -1);
            if (SelectedComp == null)
            {
                MessageBox.Show("Please select a component to make independent first!", "SELDETOR Tools - Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }
            MakeIndependentPlusForm mipForm = new MakeIndependentPlusForm(this);
            mipForm.ShowDialog();
        }

       

        internal List<MakeIndependentPlusData> RetrieveData()
        {
            InitVaultView(); //re-initialize vault view to correctly log into proper vault

            var results = new List<MakeIndependentPlusData>();

            // Checks the document that is active now, which can differ from the RootDoc captured
            // at construction.
            var assy = SwApp.GetActiveDocument();
            if (assy == null || !assy.IsAssembly)
            {
                throw new Exception("Invalid document. Operation is only available on assembly documents.");
            }
            var level = 0;
            //Where used each component 
            for (var comp = SelectedComp; comp != null && comp.PathName != RootDoc.PathName; comp = comp.GetParent())
            {
                var refPath = comp.ModelDocument.PathName;
               
                //add root
                results.Add(new MakeIndependentPlusData
                {
                    ComponentRef = comp,
                    FeatureTreeLevel = level,
                    NewFileName = Path.GetFileNameWithoutExtension(refPath) + "-V2",
                    Extension = Path.GetExtension(refPath),
                    NewDirPath = Path.GetDirectoryName(refPath),
                    OrigFullPath = refPath
                });

                //try get where used reference
                IEnumerable<string> whereUsed;
                // The using block disposes the document once the search is done.
                using (Document document = new Document(refPath, true))
                {
                    var searchOpts = document.GetSearchOptionsObject();
                    searchOpts.SearchFilters = 85;
                    searchOpts.AddSearchPath(WorkingDirectory);
                    whereUsed = document.WhereUsed(searchOpts);
                }

                // With no where-used result, only the component row is added for this level.
                if (whereUsed != null)
                {
                    foreach (var wuPath in whereUsed)
                    {
                        results.Add(new MakeIndependentPlusData
                        {
                            ComponentRef = comp,
                            FeatureTreeLevel = level,
                            NewFileName = Path.GetFileNameWithoutExtension(wuPath) + "-V2",
                            NewDirPath = Path.GetDirectoryName(wuPath),
                            Extension = Path.GetExtension(wuPath),
                            OrigFullPath = wuPath,
                            OrigReferencePath = refPath
                        });
                    }
                }
                level++;
                
            }

            //Sort results by FileTreeLevel in descending order so that references are properly replaced
            results = results.OrderByDescending(ic => ic.FeatureTreeLevel).ToList();

            return results;
        }

        /// <summary>
        /// Clears both fields first, so with no matching view, or a failure before a match,
        /// PdmVault stays null and RunMakeIndependent skips its PDM steps. The first view whose
        /// path appears anywhere within WorkingDirectory wins; a null WorkingDirectory throws and
        /// is reported like any other failure.
        /// </summary>
        internal void InitVaultView()
        {
            try
            {
                this.PdmVault = null;
                this.PdmVaultName = null;
                var pdmVault = new PdmVault();
                foreach (PdmViewInfo view in pdmVault.GetVaultViews(false))
                {
                    if (WorkingDirectory.Contains(view.Path))
                    {
                        this.PdmVaultName = view.ValueName;
                        this.PdmVault = pdmVault;
                        pdmVault.LoginIfNeeded(PdmVaultName);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                //pdm has a hard time initializing maybe because the user is not logged in ; we just ignore the issue
                StatusChange($"Failed to initialize PDM vault: {ex.Message}", MessageType.Info);
            }
        }

        /// <summary>
        /// Stops at the first failing row: the error is reported and the method returns, leaving
        /// earlier rows' changes in place and skipping the done message.
        /// </summary>
        internal void RunMakeIndependent(List<MakeIndependentPlusData> newMipData)
        {
            InitVaultView(); //re-init vault view to login properly just incase user logged out


            foreach (var data in newMipData)
            {
               
                try
                {
                    
                    StatusChange($"Processing component: {data.ComponentRef.Name}...", MessageType.Info);

                    var origFullPath = data.OrigFullPath;
                    var newFullPath = data.FullPath;
                    
                    var newDir = Path.GetDirectoryName(newFullPath);
                    var refToReplace = data.ComponentRef;
                    if (data.OrigReferencePath == null)
                    {
                        // The component row is made independent first; in a level, rows for files
                        // that use it come after it, so their reference can be pointed at its new
                        // path.
                        // The directory is created before MakeIndependant is called with the new
                        // path.
                        if (!Directory.Exists(newDir))
                        {
                            Directory.CreateDirectory(newDir);
                        }
                        refToReplace.MakeIndependant(newFullPath);
                        //modify custom properties
                        if (CustomPropertiesOpt.Equals(ClearCustomProps.ActiveConfigProps) || CustomPropertiesOpt.Equals(ClearCustomProps.Both))
                        {
                            var customPropMgr = refToReplace.ModelDocument.GetCustomPropertyManager(refToReplace.ReferencedConfiguration);
                            foreach (var cpN in CustomProperties)
                            {
                                if (customPropMgr.GetNames().Contains(cpN))
                                {
                                    customPropMgr.AddOrUpdate(cpN, "");
                                }
                            }
                        }
                        if (CustomPropertiesOpt.Equals(ClearCustomProps.CustomProps) || CustomPropertiesOpt.Equals(ClearCustomProps.Both))
                        {
                            var customPropMgr = refToReplace.ModelDocument.GetCustomPropertyManager();
                            foreach (var cpN in CustomProperties)
                            {
                                if (customPropMgr.GetNames().Contains(cpN))
                                {
                                    customPropMgr.AddOrUpdate(cpN, "");
                                }
                            }
                        }


                    }
                    else
                    {
                        // File.Copy without overwrite throws if the target exists, which ends the
                        // run at this row.
                        File.Copy(origFullPath, newFullPath);
                        if (PdmVault != null)
                        {
                            // LoginIfNeeded is repeated for every copied file, not only once per
                            // run.
                            PdmVault.LoginIfNeeded(PdmVaultName);
                            var file = PdmVault.AddFile(newFullPath);
                            file.CheckOut();
                        }
                        //replace reference path
                        using (Document doc = new Document(newFullPath, false))
                        {
                            // Points the copy's reference from the old component file to the
                            // component's current path.
                            doc.ReplaceReference(data.OrigReferencePath, refToReplace.PathName);
                            doc.Save();
                        }
                    }




                } catch (Exception ex)
                {
                    StatusChange($"Processing of {data.ComponentRef.Name} failed! Reason: {ex.Message}", MessageType.Error);
                    return;
                }
            }
            StatusChange($"MakeIndependentPlus done.", MessageType.Info);
            return;
        }
        internal void Save()
        {
            // Saves the RootDoc captured at construction, not whatever document is active now.
            RootDoc.Save(1);
        }

    }

    
}
