// Stands in for the PDM vault interop: the interfaces, structs and enums PDM_API uses, written from its
// calls. The vault behind them is EdmVault5 (a folder on this machine, see Vault.cs).
namespace EPDM.Interop.epdm
{
    public interface IEdmVault5
    {
        string Name { get; }
        string RootFolderPath { get; }
        bool IsLoggedIn { get; }
        /// <summary>Logs the machine's user into the named vault; no name logs into the first vault.</summary>
        void Login(string vaultName);
        object GetObject(EdmObjectType type, int id);
        IEdmFile5 GetFileFromPath(string path, out IEdmFolder5 folder);
        IEdmFolder5 GetFolderFromPath(string path);
        void GetErrorString(int code, out string name, out string message);
    }

    public interface IEdmVault7 : IEdmVault5
    {
        object CreateUtility(EdmUtility type);
        void GetVaultViews(out EdmViewInfo[] views, bool loggedInOnly);
        /// <summary>Files of that name (any case) in the folder and below.</summary>
        IEdmFile5[] FindFiles(string folderPath, string fileName);
    }

    public interface IEdmUserMgr5
    {
        IEdmUser5 GetLoggedInUser();
        IEdmUser5 GetUser(string name);
        IEdmUser5 AddUser(string name, string password);
        void RemoveUser(int userId);
        IEdmUserGroup5 GetUserGroup(string name);
        /// <summary>Replaces the rights of a user or group on a folder.</summary>
        void SetFolderRights(int folderId, int userOrGroupId, int rights);
    }

    public interface IEdmVariableMgr5
    {
        IEdmVariable5 GetVariable(string name);
    }

    public interface IEdmUser5
    {
        int ID { get; }
        string Name { get; }
    }

    public interface IEdmUserGroup5
    {
        int ID { get; }
        string Name { get; }
        void AddMembers(int[] userIds);
    }

    public interface IEdmVariable5
    {
        int ID { get; }
        string Name { get; }
    }

    public interface IEdmState5
    {
        string Name { get; }
    }

    public interface IEdmPos5
    {
        bool IsNull { get; }
    }

    public interface IEdmFolder5
    {
        int ID { get; }
        string LocalPath { get; }
        /// <summary>Copies the file into this folder (unless it is already there) and adds it, checked out.</summary>
        IEdmFile5 AddFile(string sourcePath, string newName);
        IEdmFolder5 AddFolder(string name);
        void Rename(string newName);
    }

    public interface IEdmFile5
    {
        int ID { get; }
        string Name { get; }
        bool IsLocked { get; }
        string LockPath { get; }
        int LockedByUserID { get; }
        IEdmUser5 LockedByUser { get; }
        IEdmVault5 Vault { get; }
        IEdmState5 CurrentState { get; }
        IEdmPos5 GetFirstFolderPosition();
        IEdmFolder5 GetNextFolder(IEdmPos5 pos);
        void Refresh();
        string GetLocalPath(int folderId);
        int GetLocalVersionNo(ref object folderId);
        IEdmEnumeratorVariable10 GetEnumeratorVariable(string path);
        void LockFile(int folderId, int parentWnd);
        void UnlockFile(int parentWnd, string comment, int flags);
        void UndoLockFile(int parentWnd, bool restoreLatest);
        EdmStrLst5 GetConfigurations(ref object version);
        void ChangeState(ref object state, int folderId, string comment, int parentWnd, int flags);
        IEdmReference10 GetReferenceTree(int folderId, int version);
    }

    public interface IEdmFile6 : IEdmFile5
    {
        void RenameEx(int parentWnd, string newName, int flags);
        void Move(int parentWnd, int sourceFolderId, int destinationFolderId, int flags);
    }

    public interface IEdmFile7 : IEdmFile6
    {
        IEdmBomView GetComputedBOM(object layout, int version, string configuration, int flags);
    }

    public interface IEdmItem
    {
        EdmObjectType ObjectType { get; }
        void GetReferences(int flags, out EdmItemRef[] references);
    }

    public interface IEdmEnumeratorVariable10
    {
        bool GetVarFromDb(string name, string configuration, out object value);
    }

    public interface IEdmEnumeratorVersion5
    {
        IEdmVersion5 GetVersion(int version);
    }

    public interface IEdmVersion5
    {
        IEdmPos5 GetFirstRevisionPosition();
        IEdmRevision5 GetNextRevision(IEdmPos5 pos);
    }

    public interface IEdmRevision5
    {
    }

    public interface IEdmReference10
    {
        IEdmPos5 GetFirstChildPosition3(ref string projectName, bool unresolved, bool topLevel, int flags, string filter, int version);
        IEdmReference10 GetNextChild(IEdmPos5 pos);
    }

    public interface IEdmBatchGet
    {
        void AddSelection(EdmVault5 vault, ref EdmSelItem[] items);
        void CreateTree(int parentWnd, int flags);
        void GetFiles(int parentWnd, object fileList);
    }

    public interface IEdmBatchUpdate2
    {
        void SetVar(int fileId, int variableId, ref object value, string configuration);
        int CommitUpdate(out EdmBatchError2[] errors);
    }

    public interface IEdmHistory2
    {
        void AddFile(int fileId);
        void GetHistory(ref EdmHistoryItem[] items, int flags);
    }

    public interface IEdmRawReferenceMgr
    {
        bool Open(string localPath);
        void GetReferences(ref EdmRawReference[] references);
        void UpdateReferences(EdmRawReference[] references);
        void Close();
    }

    public interface IEdmBomView
    {
        void GetColumns(out EdmBomColumn[] columns);
        void GetRows(out object[] rows);
    }

    public interface IEdmBomCell
    {
        int GetItemID();
        int GetTreeLevel();
        string GetPathName();
        void GetVar(int variableId, EdmBomColumnType type, out object value, out object computed, out string configuration, out bool readOnly);
    }

    public interface IEdmAddIn5
    {
        void GetAddInInfo(ref EdmAddInInfo info, IEdmVault5 vault, IEdmCmdMgr5 cmdMgr);
        void OnCmd(ref EdmCmd cmd, ref EdmCmdData[] data);
    }

    public interface IEdmCmdMgr5
    {
        void AddCmd(int id, string text, int flags, string toolTip, string statusBarHelp, int buttonIndex, int buttonImage);
        void AddHook(EdmCmdType type, object extra);
    }

    public interface IEdmTaskInstance
    {
        object GetValEx(string name);
        void SetValEx(string name, object value);
        void SetStatus(EdmTaskStatus status, int errorCode, string errorMessage, object items, string message);
        void SetProgressRange(int max, int pos, string description);
        void SetProgressPos(int pos, string description);
    }

    public interface IEdmTaskProperties
    {
        int TaskFlags { get; set; }
        object GetValEx(string name);
        void SetValEx(string name, object value);
        void SetSetupPages(EdmTaskSetupPage[] pages);
        void SetMenuCmds(EdmTaskMenuCmd[] cmds);
    }

    public struct EdmAddInInfo
    {
        public string mbsAddInName;
        public string mbsCompany;
        public string mbsDescription;
        public int mlAddInVersion;
        public int mlRequiredVersionMajor;
        public int mlRequiredVersionMinor;
    }

    public struct EdmCmd
    {
        public EdmCmdType meCmdType;
        public int mlCmdID;
        public string mbsComment;
        public object mpoVault;
        public object mpoExtra;
        public short mbCancel;
    }

    public struct EdmCmdData
    {
        public int mlObjectID1;
        public int mlObjectID2;
        public int mlObjectID3;
        public string mbsStrData1;
        public int mlLongData1;
    }

    public struct EdmTaskSetupPage
    {
        public string mbsPageName;
        public int mlPageHwnd;
        public object mpoPageImpl;
    }

    public struct EdmTaskMenuCmd
    {
        public string mbsMenuString;
        public string mbsStatusBarHelp;
        public int mlCmdID;
        public int mlEdmMenuFlags;
    }

    public struct EdmBatchError2
    {
        public int mlErrorCode;
    }

    public struct EdmBomColumn
    {
        public int mlColumnID;
        public EdmBomColumnType meType;
        public int mlVariableID;
        public int mlVariableType;
        public int mlFlags;
        public string mbsCaption;
        public int mlWidth;
    }

    public struct EdmSelItem
    {
        public int mlDocID;
        public int mlProjID;
    }

    public struct EdmHistoryItem
    {
        public string mbsComment;
    }

    public struct EdmItemRef
    {
        public object moNamePathOrID;
        public object moParentNamePathOrItemID;
    }

    public struct EdmRawReference
    {
        /// <summary>Path of the referenced file as the file stores it.</summary>
        public string mbsIncludePath;
    }

    public struct EdmCopyTreeOptions
    {
        public string mbsPrefix;
        public string mbsSuffix;
        public short mbIncludeDrawings;
        public short mbUseLatestVersion;
    }

    public struct EdmViewInfo
    {
        public string mbsVaultName;
        public string mbsViewID;
        public string mbsVaultID;
        public string mbsPath;
        public int mbLoggedIn;
    }

    public enum EdmMenuFlags
    {
        EdmMenu_Nothing = 0
    }

    public enum EdmUtility
    {
        EdmUtil_BatchGet = 1,
        EdmUtil_BatchUpdate = 2,
        EdmUtil_History = 3,
        EdmUtil_RawReference = 4
    }

    public enum EdmObjectType
    {
        EdmObject_File = 1
    }

    /// <summary>Column kinds of a computed BOM; PDM_API reads 21 as the configuration and 23 as the file ID.</summary>
    public enum EdmBomColumnType
    {
        Variable = 0,
        FileName = 1,
        Quantity = 2,
        ConfigurationName = 21,
        FileId = 23
    }

    public enum EdmVariableType
    {
        EdmVar_Text = 1,
        EdmVar_Integer = 2,
        EdmVar_Float = 3,
        EdmVar_Date = 4,
        EdmVar_Boolean = 5
    }

    /// <summary>The host's command numbers; PDM_API.AddIn.CmdType names them.</summary>
    public enum EdmCmdType
    {
    }

    /// <summary>The host's task status numbers; PDM_API.AddIn.TaskStatus names them.</summary>
    public enum EdmTaskStatus
    {
    }
}
