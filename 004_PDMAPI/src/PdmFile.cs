using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using EPDM.Interop.epdm;
using System.IO;

namespace PDM_API
{
    public class PdmFile
    {
        private const int UnlockKeepCheckedOut = 1;
        private const int UnlockIgnoreReferences = 8;
        private const int UnlockOverwriteLatestVersion = 64;
        private const int UnlockForce = 256;

        private const int BomAsBuilt = 1;
        private const int BomIncludeSelected = 2;

        private const int HistoryFlags = 64;
        private const int RefFlagsFile = 1;

        internal IEdmFile5 _file;

        internal PdmFile(IEdmFile5 file)
        {
            _file = file;
        }

        public int ID
        {
            get { return _file.ID; }
        }

        public string Name
        {
            get { return _file.Name; }
        }

        public bool IsLocked
        {
            get
            {
                return _file.IsLocked;
            }
        }

        public string LockPath
        {
            get
            {
                return _file.LockPath;
            }
        }

        public PdmVault Vault
        {
            get
            {
                return new PdmVault(_file.Vault);
            }
        }

        public PdmFolder GetParentFolder()
        {
            IEdmPos5 folderPos = _file.GetFirstFolderPosition();

            IEdmFolder5 folder = _file.GetNextFolder(folderPos);
            return new PdmFolder(folder);
        }

        public void GetLatestVersion()
        {
            PdmVault curVault = Vault;
             
            IEdmBatchGet edmBat = curVault.CreateUtility<IEdmBatchGet>(EdmUtility.EdmUtil_BatchGet);

            if (edmBat == null)
            {
                throw new System.NullReferenceException("Failed to retrieve batch utility for checkout!");
            }

            IEdmPos5 folderPos = _file.GetFirstFolderPosition();
            IEdmFolder5 folder = _file.GetNextFolder(folderPos);

            EdmSelItem[] pSelItems = new EdmSelItem[]
            {
                new EdmSelItem() { mlDocID = _file.ID , mlProjID = folder.ID}
            };

            edmBat.AddSelection(curVault._vault as EdmVault5, ref pSelItems );

            edmBat.CreateTree(0, 0);
            edmBat.GetFiles(0, null);

            this._file.Refresh();
        }

        public string GetLocalPath()
        {
            GetLatestVersion();
            IEdmPos5 folderPos = _file.GetFirstFolderPosition();
            IEdmFolder5 folder = _file.GetNextFolder(folderPos);

            if (folder == null)
            {
                throw new System.NullReferenceException("Failed to retrieve parent folder!");
            }


            return _file.GetLocalPath(folder.ID);
        }

        public int GetLocalVersionNo()
        {
            GetLatestVersion();
            IEdmPos5 folderPos = _file.GetFirstFolderPosition();
            IEdmFolder5 folder = _file.GetNextFolder(folderPos);

            if (folder == null)
            {
                throw new System.NullReferenceException("Failed to retrieve parent folder!");
            }

            object pvrtFolderID = folder.ID;


            return _file.GetLocalVersionNo(ref pvrtFolderID);
        }

        public string GetVariableValue(string varName, string configuration)
        {
            IEdmEnumeratorVariable10 varEnum = (IEdmEnumeratorVariable10)_file.GetEnumeratorVariable("");

            object val;
            if (varEnum.GetVarFromDb(varName, configuration, out val) == false)
            {
                return null;
            }

            return val.ToString();
        }

        public bool IsLockedByMe()
        {
            int usrId = this.Vault.GetLoggedInUserId();             
            return this.IsLocked && this.IsLockedByUser(usrId);
        }

        public bool IsLockedByOtherUser()
        {
            int usrId = this.Vault.GetLoggedInUserId();
            return this.IsLocked && !this.IsLockedByUser(usrId);
        }

        public bool IsLockedByUser(int userId)
        {
            return ((_file.LockedByUserID == userId));
        }

        public void CheckOut()
        {
            if (IsLockedByMe())
            {
                return;
            }

            int user = this.Vault.GetLoggedInUserId();
            if ( IsLockedByOtherUser() )
            {
                throw new Exception("Cannot checkout file because it is already locked by user: " + _file.LockedByUser.Name);
            }

            IEdmPos5 folderPos = this._file.GetFirstFolderPosition();

            if (folderPos == null || folderPos.IsNull)
            {
                throw new Exception("Failed to retrieve first folder position for file " + this._file.Name + "!");
            }


            IEdmFolder5 folder = this._file.GetNextFolder(folderPos);

            if (folder == null)
            {
                throw new Exception ("Failed to retrieve folder from position ");
            }

            this._file.LockFile(folder.ID, 0);
            this._file.Refresh();
        }

        public string AppendToLatestComment(string appendComment)
        {
            throw new Exception();

        }

        public string GetLatestComment()
        {
            IEdmHistory2 history = (IEdmHistory2)((IEdmVault7)_file.Vault).CreateUtility(EdmUtility.EdmUtil_History);
            history.AddFile(_file.ID);

            EdmHistoryItem[] items = null;
            history.GetHistory(ref items, HistoryFlags);

            return items.First().mbsComment ?? string.Empty;
        }

        public void Rename(string newName)
        {
            try
            {
                ((IEdmFile6)_file).RenameEx(0, newName, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void CheckIn(string comment = null,
                            bool overwriteLatestVersion = false, bool keepCheckedOut = false, bool force = false,
                            bool ignoreRefs = false)
        {
            this._file.Refresh();

            int flags = 0;
            if (overwriteLatestVersion)
            {
                flags |= UnlockOverwriteLatestVersion;
            }

            if (keepCheckedOut)
            {
                flags |= UnlockKeepCheckedOut;
            }

            if (force)
            {
                flags |= UnlockForce;
            }

            if (ignoreRefs)
            {
                flags |= UnlockIgnoreReferences;
            }

             this._file.UnlockFile(0, comment, flags);
            this._file.Refresh();
        }

        public void UndoCheckOut()
        {
            this._file.UndoLockFile(0, true);
            this._file.Refresh();
        }

        public PdmUser GetLockedByUser()
        {
            return new PdmUser(_file.LockedByUser);
        }

        public List<string> GetConfigurations(Object versionNoOrRevisionName = null )
        {
            List<string> configNames = new List<string>();

            EdmStrLst5 configs;
            IEdmPos5 cfgPos;
            object ver = versionNoOrRevisionName;
            configs = this._file.GetConfigurations(ref ver);
            cfgPos = null;

            cfgPos = configs.GetHeadPosition();

            while (!cfgPos.IsNull)
            {
               configNames.Add( configs.GetNext(cfgPos));
            }

            return configNames;
        }

        public List<PdmRevision> GetRevisions()
        {
            List<PdmRevision> revisions = new List<PdmRevision>();

            int ver = 0;
            ver = GetLocalVersionNo();
            if (ver < 1)
            {
                throw new Exception("A local copy of " + this._file.Name + " does not exist.");
            }

            IEdmEnumeratorVersion5 enumProductVersions = (IEdmEnumeratorVersion5)this._file;
            IEdmVersion5 iedmVersion = null;
            iedmVersion = enumProductVersions.GetVersion(ver);

            //Get the revision scheme positions.
            IEdmPos5 iedmPosition = null;
            iedmPosition = iedmVersion.GetFirstRevisionPosition();

            if (iedmPosition.IsNull)
            {
                throw new Exception("A revision scheme is not defined for " + this._file.Name);
            }

            IEdmRevision5 iedmRevision = null;
            while (!iedmPosition.IsNull)
            {
                iedmRevision = iedmVersion.GetNextRevision(iedmPosition);
                revisions.Add(new PdmRevision(iedmRevision));
            }

            return revisions;
        }

        public PdmBomView GetComputedBOM(string layoutName, int version = -1, string configurationName = "",
                                        bool asBuilt = false, bool includeSelected = true)
        {

            int options = 0;
            if (asBuilt)
            {
                options |= BomAsBuilt;
            }

            if (includeSelected)
            {
                options |= BomIncludeSelected;
            }

            object pvLayout = layoutName;
            return new PdmBomView(((IEdmFile7)this._file).GetComputedBOM(pvLayout, version, configurationName, options),
                this, configurationName, layoutName );
        }

        public string GetCurrentStateName()
        {
            return this._file.CurrentState.Name;
        }

        public void ChangeState(ref object stateNameOrId, ref object transitionNameOrId, string transitionComment = "",
                               int parentWindowHandle = 0
                               )
        {
            IEdmPos5 folderPos = this._file.GetFirstFolderPosition();
            IEdmFolder5 folder = this._file.GetNextFolder(folderPos);

            if (folder == null)
            {
                throw new System.NullReferenceException("Failed to retrieve parent folder!");
            }

            object state = stateNameOrId;
            this._file.ChangeState(ref state, folder.ID, transitionComment,
                                   parentWindowHandle, 0);
        }

        public void Move(int parentWindowHandle, string sourceFolder, string destinationFolder, int flags)
        {
            PdmFolder src = this.Vault.GetFolder(sourceFolder);
            PdmFolder dest = this.Vault.GetFolder(destinationFolder);

            Move(parentWindowHandle, src.ID, dest.ID, flags);
        }

        public PdmFile Copy(string destinationFolder, string destName = null)
        {
            PdmFolder dest = this.Vault.GetFolder(destinationFolder);
            return dest.Copy(this, destName);
        }

        public void Move(int parentWindowHandle, int sourceFolderID, int destinationFolderID, int flags)
        {
            ((IEdmFile6)this._file).Move(parentWindowHandle, sourceFolderID, destinationFolderID, flags);
        }

        public IEnumerable<ReferenceData> GetReferences()
        {
            EdmItemRef[] references = null;
            IEdmItem curItem = (IEdmItem)this._file;
            if (curItem.ObjectType == EdmObjectType.EdmObject_File)
            {
                curItem.GetReferences(1, out references);
            }

            return references.Select((EdmItemRef or) =>
            {
                return new ReferenceData(or);
            });
        }

        private void GetAllReferences_rec(ref List<PdmRawReference> references)
        {
            foreach (var r in this.GetDirectRawReferences())
            {
                if (references.Any((rf) => { return rf.IncludePath == r.IncludePath; }))
                {
                    continue;
                }

                PdmFile fileRef = this.Vault.GetFileByPath(r.IncludePath);
                references.Add(r);
                if (fileRef != null)
                {
                    fileRef.GetAllReferences_rec(ref references);
                }
            }
        }

        public IEnumerable<PdmRawReference> GetAllRawReferences()
        {
            List<PdmRawReference> references = new List<PdmRawReference>();
            this.GetAllReferences_rec(ref references);
            return references;
        }

        /// <summary>
        /// Returns file's raw references. This function does not retrieve variables for the file!
        /// </summary>
        public List<PdmRawReference> GetDirectRawReferences()
        {
            IEdmRawReferenceMgr util = null;
            try
            {
                util = (IEdmRawReferenceMgr)((IEdmVault7)this._file.Vault).CreateUtility(EdmUtility.EdmUtil_RawReference);
                var file = GetLocalPath();
                if (!util.Open(file))
                {
                    return new List<PdmRawReference>();
                }

                EdmRawReference[] references = null;
                util.GetReferences(ref references);
                return references.Select((EdmRawReference s) => { return new PdmRawReference(s); }).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (util != null)
                {
                    util.Close();
                }
            }
        }

        public void UpdateRawReferences(IEnumerable<PdmRawReference> rawReferences)
        {
            IEdmRawReferenceMgr util = null;
            try
            {
                util = (IEdmRawReferenceMgr)((IEdmVault7)this._file.Vault).CreateUtility(EdmUtility.EdmUtil_RawReference);
                var file = GetLocalPath();
                if (!util.Open(file))
                {
                    throw new Exception("Failed to update references! Cannot open local file!");
                }

                var readyForPdm = rawReferences.Select((PdmRawReference r) =>
                {
                    return PdmRawReference.ToEdmRawReference(r);
                }).ToArray();

                util.UpdateReferences(readyForPdm);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (util != null)
                {
                    util.Close();
                }
                this._file.Refresh();
            }
        }

        public PdmReferenceTree GetAllReferences()
        {
            PdmReferenceTree root = new PdmReferenceTree();
            int folderId = this.GetParentFolder()._folder.ID;

            GetReferencedFiles_rec(null, _file.GetLocalPath(folderId), 0, "A", root);
            return root;
        }

        private void GetReferencedFiles_rec(IEdmReference10 Reference, string FilePath, int Level, string ProjectName,
            PdmReferenceTree parentFileReference)
        {
            try
            {
                bool Unresolved = false;
                if (Reference == null)
                {
                    //First call In
                    Unresolved = true;
                    IEdmFolder5 pFolder;
                    Reference = (IEdmReference10)_file.Vault.GetFileFromPath(FilePath, out pFolder).GetReferenceTree(pFolder.ID, 0);
                    parentFileReference.Reference = new PdmReference(Level, Reference);                    
                    GetReferencedFiles_rec(Reference, "", Level + 1, ProjectName, parentFileReference);
                }
                else
                {
                    //All subsequent calls
                    IEdmPos5 pos;
                    string projectName = ProjectName;
                    pos = Reference.GetFirstChildPosition3(ref projectName, Unresolved, true,
                        RefFlagsFile,  "", 0);
                    IEdmReference10 curReference;
                    while (!pos.IsNull)
                    {
                        curReference = (IEdmReference10)Reference.GetNextChild(pos);
                        PdmReferenceTree branch = new PdmReferenceTree();
                        branch.Reference = new PdmReference(Level, curReference);
                        parentFileReference.Children.Add(branch);
                        GetReferencedFiles_rec(curReference, "", Level + 1, ProjectName, branch);
                    }
                }
            }
            catch (COMException comEx)
            {
                throw comEx;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public class ReferenceData
        {
            private EdmItemRef _reference;
            internal ReferenceData(EdmItemRef reference)
            {
                _reference = reference;
            }

            public int? GetReferenceId()
            {
                int out_id;
                if (!Int32.TryParse(IdOrPath, out out_id))
                {
                    return null;
                }

                return out_id;
            }

            public string GetReferencePath()
            {
                if (GetReferenceId().HasValue)
                {
                    return null;
                }

                return IdOrPath;
            }

            /// <summary>
            /// Gets the source item reference ID or Path
            /// </summary>
            /// <returns>Returns the item's full path or ID. </returns>
            public string IdOrPath
            {
                get
                {
                    return _reference.moNamePathOrID.ToString();
                }
            }

            /// <summary>
            /// Changes the Item reference id from the one in the vault.
            /// </summary>
            public void UpdateId(int id)
            {
                _reference.moNamePathOrID = id;
            }

            /// <summary>
            /// Newly addded or updated reference to the source item
            /// </summary>
            public void UpdatePath(string path)
            {
                _reference.moNamePathOrID = path;
            }

            /// <summary>
            /// Gets the Parent Item reference ID or Path
            /// </summary>
            public string ParentIdOrPath
            {
                get
                {
                    return _reference.moParentNamePathOrItemID.ToString();
                }
            }

            /// <summary>
            /// Changes the parent item reference id from the one in the vault.
            /// </summary>
            public void UpdateParentId(int id)
            {
                _reference.moParentNamePathOrItemID = id;
            }

            /// <summary>
            /// Newly addded or updated reference to the parent item
            /// </summary>
            public void UpdateParentPath(string path)
            {
                _reference.moParentNamePathOrItemID = path;
            }
        }
                
    }
      
}
