using EPDM.Interop.epdm;
using PDM_API.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PDM_API
{
    /// <summary>
    /// A vault session: login, files and folders by path or ID, users, groups, folder rights and variables.
    /// </summary>
    public class PdmVault
    {
        internal IEdmVault5 _vault;

        public PdmVault() : this(new EdmVault5())
        {
        }

        public PdmVault(IEdmVault5 vault)
        {
            _vault = vault;
        }

        public string Name
        {
            get { return _vault.Name; }
        }

        public string RootFolderLocalPath
        {
            get { return _vault.RootFolderPath; }
        }

        private IEdmUserMgr5 UserMgr
        {
            get { return (IEdmUserMgr5)_vault; }
        }

        public T CreateUtility<T>(EdmUtility utility) where T : class
        {
            return ((IEdmVault7)_vault).CreateUtility(utility) as T;
        }

        /// <summary>
        /// Logs in unless already logged into that vault; a null name takes the default vault.
        /// </summary>
        public void LoginIfNeeded(string vaultName)
        {
            if (!_vault.IsLoggedIn || (vaultName != null && vaultName != _vault.Name))
            {
                _vault.Login(vaultName);
            }
        }

        public IEnumerable<PdmViewInfo> GetVaultViews(bool loggedInOnly)
        {
            EdmViewInfo[] views;
            ((IEdmVault7)_vault).GetVaultViews(out views, loggedInOnly);
            return views.Select(v => new PdmViewInfo(v));
        }

        public PdmFile GetFileByID(int id)
        {
            var file = (IEdmFile5)_vault.GetObject(EdmObjectType.EdmObject_File, id);
            return file == null ? null : new PdmFile(file);
        }

        public PdmFile GetFileByPath(string localPath)
        {
            IEdmFolder5 folder;
            var file = _vault.GetFileFromPath(localPath, out folder);
            return file == null ? null : new PdmFile(file);
        }

        public PdmFolder GetFolder(string localPath)
        {
            var folder = _vault.GetFolderFromPath(localPath);
            return folder == null ? null : new PdmFolder(folder);
        }

        /// <summary>
        /// Adds the folder and any missing parent folder.
        /// </summary>
        public PdmFolder AddFolder(string localPath)
        {
            var parentPath = Path.GetDirectoryName(localPath);
            if (parentPath == null)
            {
                throw new ArgumentException(localPath + " is not in vault " + Name);
            }

            var parent = GetFolder(parentPath) ?? AddFolder(parentPath);
            return new PdmFolder(parent._folder.AddFolder(Path.GetFileName(localPath)));
        }

        /// <summary>
        /// Copies the file into the folder and adds it; it stays checked out until its first check-in.
        /// </summary>
        public PdmFile AddFile(PdmFolder folder, string sourcePath)
        {
            return new PdmFile(folder._folder.AddFile(sourcePath, null));
        }

        /// <summary>
        /// Adds a file that is already in a vault folder, adding the folder when needed.
        /// </summary>
        public PdmFile AddFile(string fullLocalPath)
        {
            var folderPath = Path.GetDirectoryName(fullLocalPath);
            return AddFile(GetFolder(folderPath) ?? AddFolder(folderPath), fullLocalPath);
        }

        /// <summary>
        /// Files of these names in the folder and below: file ID and name.
        /// </summary>
        public IEnumerable<KeyValuePair<int, string>> SearchFiles(string rootLocalPath, string[] names)
        {
            return names.SelectMany(n => ((IEdmVault7)_vault).FindFiles(rootLocalPath, n))
                .Select(f => new KeyValuePair<int, string>(f.ID, f.Name));
        }

        public int GetLoggedInUserId()
        {
            return UserMgr.GetLoggedInUser().ID;
        }

        public PdmVariable GetVariable(string name)
        {
            var variable = ((IEdmVariableMgr5)_vault).GetVariable(name);
            return variable == null ? null : new PdmVariable(variable);
        }

        public PdmUser GetUser(string name)
        {
            var user = UserMgr.GetUser(name);
            return user == null ? null : new PdmUser(user);
        }

        public PdmUser AddUser(string name, string password)
        {
            return new PdmUser(UserMgr.AddUser(name, password));
        }

        public void DeleteUser(string name)
        {
            UserMgr.RemoveUser(UserMgr.GetUser(name).ID);
        }

        public PdmUserGroup GetGroup(string name)
        {
            var group = UserMgr.GetUserGroup(name);
            return group == null ? null : new PdmUserGroup(group);
        }

        public void SetUserFolderPermission(int folderId, int userId, RightFlags rights)
        {
            UserMgr.SetFolderRights(folderId, userId, (int)rights);
        }

        public void SetGroupFolderPermissions(int folderId, int groupId, RightFlags rights)
        {
            UserMgr.SetFolderRights(folderId, groupId, (int)rights);
        }
    }
}
