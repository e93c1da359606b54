// Stands in for the PDM vault's folder, file, user, group and variable objects and its utilities. Each
// object keeps only its ID and reads its record from the vault's vault.xml (see Vault.cs) on every call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace EPDM.Interop.epdm
{
    internal class VaultFolder : IEdmFolder5
    {
        private readonly EdmVault5 _vault;

        internal VaultFolder(EdmVault5 vault, int id)
        {
            _vault = vault;
            ID = id;
        }

        public int ID { get; }
        internal string Rel => (string)_vault.Find("folder", ID).Attribute("path");
        public string LocalPath => Path.Combine(_vault.RootFolderPath, Rel);

        public IEdmFile5 AddFile(string sourcePath, string newName)
        {
            var name = newName ?? Path.GetFileName(sourcePath);
            var target = Path.Combine(LocalPath, name);
            if (_vault.GetFileFromPath(target, out _) != null)
                throw new COMException(target + " is already in the vault.");
            if (Path.GetFullPath(sourcePath) != Path.GetFullPath(target))
                File.Copy(sourcePath, target);
            // A new file stays checked out to its user until the first check-in makes version 1.
            var e = _vault.Add(new XElement("file", new XAttribute("folder", ID), new XAttribute("name", name),
                new XAttribute("version", 0), new XAttribute("lockedBy", _vault.UserId), new XAttribute("lockPath", target)));
            return new VaultFile(_vault, (int)e.Attribute("id"));
        }

        public IEdmFolder5 AddFolder(string name)
        {
            // A name of several levels adds each missing level.
            var rel = Rel;
            var e = _vault.Find("folder", ID);
            foreach (var part in name.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                rel = rel == "" ? part : rel + "/" + part;
                e = _vault.Folder(rel) ?? _vault.Add(new XElement("folder", new XAttribute("path", rel)));
            }
            Directory.CreateDirectory(Path.Combine(_vault.RootFolderPath, rel));
            return new VaultFolder(_vault, (int)e.Attribute("id"));
        }

        public void Rename(string newName)
        {
            var rel = Rel;
            var newRel = rel.Substring(0, rel.LastIndexOf('/') + 1) + newName;
            Directory.Move(LocalPath, Path.Combine(_vault.RootFolderPath, newRel));
            foreach (var folder in _vault.Root.Elements("folder"))
            {
                var path = (string)folder.Attribute("path");
                if (path == rel || path.StartsWith(rel + "/"))
                    folder.SetAttributeValue("path", newRel + path.Substring(rel.Length));
            }
            _vault.Save();
        }
    }

    internal class VaultFile : IEdmFile7, IEdmItem, IEdmEnumeratorVersion5, IEdmEnumeratorVariable10, IEdmReference10
    {
        private const int KeepCheckedOut = 1;
        private const int OverwriteLatestVersion = 64;
        private const int Force = 256;

        private readonly EdmVault5 _vault;

        internal VaultFile(EdmVault5 vault, int id)
        {
            _vault = vault;
            ID = id;
        }

        private XElement E => _vault.Find("file", ID);
        private int Version => (int)E.Attribute("version");
        private string Archive(int version) => Path.Combine(_vault.RootFolderPath, ".versions", ID + "." + version);
        internal VaultFolder Folder => new VaultFolder(_vault, (int)E.Attribute("folder"));
        internal string Local => Path.Combine(Folder.LocalPath, Name);

        public int ID { get; }
        public string Name => (string)E.Attribute("name");
        public bool IsLocked => E.Attribute("lockedBy") != null;
        public string LockPath => (string)E.Attribute("lockPath");
        public int LockedByUserID => (int?)E.Attribute("lockedBy") ?? 0;
        public IEdmUser5 LockedByUser => IsLocked ? new VaultRecord(_vault, "user", LockedByUserID) : null;
        public IEdmVault5 Vault => _vault;
        public IEdmState5 CurrentState => new VaultState { Name = (string)E.Attribute("state") ?? "" };
        public EdmObjectType ObjectType => EdmObjectType.EdmObject_File;

        /// <summary>
        /// Only the file's one folder is listed, whereas the PDM client lists every folder a shared
        /// file appears in.
        /// </summary>
        public IEdmPos5 GetFirstFolderPosition() => new EdmPos(new object[] { Folder });
        public IEdmFolder5 GetNextFolder(IEdmPos5 pos) => (IEdmFolder5)((EdmPos)pos).Next();

        /// <summary>Every member reads the vault file, so there is nothing to refresh.</summary>
        public void Refresh()
        {
        }

        public string GetLocalPath(int folderId) => Path.Combine(new VaultFolder(_vault, folderId).LocalPath, Name);

        /// <summary>The vault folder holds the one local copy, which is the latest version when it exists.</summary>
        public int GetLocalVersionNo(ref object folderId) => File.Exists(Local) ? Version : 0;

        /// <summary>Brings back a missing local copy from the latest checked-in version.</summary>
        internal void GetLatest()
        {
            if (!File.Exists(Local) && Version > 0)
                File.Copy(Archive(Version), Local);
        }

        public IEdmEnumeratorVariable10 GetEnumeratorVariable(string path) => this;

        public bool GetVarFromDb(string name, string configuration, out object value)
        {
            var variable = _vault.Find("variable", name);
            value = variable == null ? null : GetValue((int)variable.Attribute("id"), configuration);
            return value != null;
        }

        /// <summary>
        /// Values are kept as invariant-culture text (see SetValue), so a value set as a number or
        /// date comes back as a string; the PDM client returns it typed after its variable.
        /// </summary>
        internal string GetValue(int variableId, string configuration) => E.Elements("value")
            .FirstOrDefault(v => (int)v.Attribute("variable") == variableId && (string)v.Attribute("config") == (configuration ?? ""))?.Value;

        internal void SetValue(int variableId, string configuration, object value)
        {
            var e = E;
            e.Elements("value").Where(v => (int)v.Attribute("variable") == variableId && (string)v.Attribute("config") == (configuration ?? "")).Remove();
            e.Add(new XElement("value", new XAttribute("variable", variableId), new XAttribute("config", configuration ?? ""),
                Convert.ToString(value, CultureInfo.InvariantCulture)));
            _vault.Save();
        }

        public void LockFile(int folderId, int parentWnd)
        {
            if (IsLocked)
                throw new COMException(Name + " is already checked out by " + LockedByUser.Name);
            E.SetAttributeValue("lockedBy", _vault.UserId);
            E.SetAttributeValue("lockPath", GetLocalPath(folderId));
            _vault.Save();
        }

        public void UnlockFile(int parentWnd, string comment, int flags)
        {
            if (LockedByUserID != _vault.UserId && (flags & Force) == 0)
                throw new COMException(Name + " is not checked out by you.");
            var e = E;
            var version = Version;
            if ((flags & OverwriteLatestVersion) == 0 || version == 0)
            {
                e.SetAttributeValue("version", ++version);
                e.AddFirst(new XElement("version", new XAttribute("no", version)));
            }
            e.Element("version").SetAttributeValue("comment", comment ?? "");
            Directory.CreateDirectory(Path.GetDirectoryName(Archive(version)));
            File.Copy(Local, Archive(version), true);
            if ((flags & KeepCheckedOut) == 0)
            {
                e.SetAttributeValue("lockedBy", null);
                e.SetAttributeValue("lockPath", null);
            }
            _vault.Save();
        }

        public void UndoLockFile(int parentWnd, bool restoreLatest)
        {
            if (restoreLatest && Version > 0)
                File.Copy(Archive(Version), Local, true);
            E.SetAttributeValue("lockedBy", null);
            E.SetAttributeValue("lockPath", null);
            _vault.Save();
        }

        /// <summary>The configurations that variable values were set for.</summary>
        public EdmStrLst5 GetConfigurations(ref object version) =>
            new EdmStrLst5(E.Elements("value").Select(v => (string)v.Attribute("config")).Where(c => c != "").Distinct());

        /// <summary>
        /// Any state name is stored without a workflow, transition or permission check, whereas the
        /// PDM client moves a file only along a transition its workflow allows.
        /// </summary>
        public void ChangeState(ref object state, int folderId, string comment, int parentWnd, int flags)
        {
            E.SetAttributeValue("state", state);
            _vault.Save();
        }

        public void RenameEx(int parentWnd, string newName, int flags)
        {
            File.Move(Local, Path.Combine(Folder.LocalPath, newName));
            E.SetAttributeValue("name", newName);
            _vault.Save();
        }

        public void Move(int parentWnd, int sourceFolderId, int destinationFolderId, int flags)
        {
            File.Move(Local, GetLocalPath(destinationFolderId));
            E.SetAttributeValue("folder", destinationFolderId);
            _vault.Save();
        }

        internal IEnumerable<string> ReferencePaths => E.Elements("reference").Select(r => (string)r.Attribute("path"));

        /// <summary>The file's references are replaced by these paths.</summary>
        internal void SetReferences(IEnumerable<string> paths)
        {
            var e = E;
            e.Elements("reference").Remove();
            e.Add(paths.Select(p => new XElement("reference", new XAttribute("path", p))));
            _vault.Save();
        }

        /// <summary>The referenced files that are in the vault.</summary>
        internal IEnumerable<VaultFile> Referenced => ReferencePaths.Select(p => (VaultFile)_vault.GetFileFromPath(p, out _)).Where(f => f != null);

        public void GetReferences(int flags, out EdmItemRef[] references)
        {
            references = ReferencePaths.Select(p => new EdmItemRef
            {
                moNamePathOrID = (object)_vault.GetFileFromPath(p, out _)?.ID ?? p,
                moParentNamePathOrItemID = ID
            }).ToArray();
        }

        public IEdmReference10 GetReferenceTree(int folderId, int version) => this;

        public IEdmPos5 GetFirstChildPosition3(ref string projectName, bool unresolved, bool topLevel, int flags, string filter, int version) =>
            new EdmPos(Referenced.ToArray<object>());

        public IEdmReference10 GetNextChild(IEdmPos5 pos) => (IEdmReference10)((EdmPos)pos).Next();

        /// <summary>No revision scheme exists in this vault, so a version has no revisions.</summary>
        public IEdmVersion5 GetVersion(int version) => new VaultVersion();

        public IEdmBomView GetComputedBOM(object layout, int version, string configuration, int flags) =>
            new BomView(_vault, this, configuration, (flags & 2) != 0);
    }

    /// <summary>A user, group or variable record.</summary>
    internal class VaultRecord : IEdmUser5, IEdmUserGroup5, IEdmVariable5
    {
        private readonly EdmVault5 _vault;
        private readonly string _kind;

        internal VaultRecord(EdmVault5 vault, string kind, int id)
        {
            _vault = vault;
            _kind = kind;
            ID = id;
        }

        public int ID { get; }
        public string Name => (string)_vault.Find(_kind, ID).Attribute("name");

        public void AddMembers(int[] userIds)
        {
            var group = _vault.Find(_kind, ID);
            foreach (var id in userIds.Where(u => !group.Elements("member").Any(m => (int)m.Attribute("id") == u)))
                group.Add(new XElement("member", new XAttribute("id", id)));
            _vault.Save();
        }
    }

    internal class VaultState : IEdmState5
    {
        public string Name { get; set; }
    }

    internal class VaultVersion : IEdmVersion5
    {
        public IEdmPos5 GetFirstRevisionPosition() => new EdmPos(new object[0]);
        public IEdmRevision5 GetNextRevision(IEdmPos5 pos) => (IEdmRevision5)((EdmPos)pos).Next();
    }

    internal class EdmPos : IEdmPos5
    {
        private readonly object[] _items;
        private int _next;

        internal EdmPos(object[] items)
        {
            _items = items;
        }

        public bool IsNull => _next >= _items.Length;
        internal object Next() => _items[_next++];
    }

    public class EdmStrLst5
    {
        private readonly string[] _items;

        internal EdmStrLst5(IEnumerable<string> items)
        {
            _items = items.ToArray();
        }

        public IEdmPos5 GetHeadPosition() => new EdmPos(_items);
        public string GetNext(IEdmPos5 pos) => (string)((EdmPos)pos).Next();
    }

    internal class BatchGet : IEdmBatchGet
    {
        private readonly EdmVault5 _vault;
        private readonly List<int> _ids = new List<int>();

        internal BatchGet(EdmVault5 vault)
        {
            _vault = vault;
        }

        public void AddSelection(EdmVault5 vault, ref EdmSelItem[] items) => _ids.AddRange(items.Select(i => i.mlDocID));

        /// <summary>
        /// The PDM client's CreateTree builds the file list that GetFiles then fetches. Here
        /// nothing is built, and GetFiles works from the added selection alone, ignoring its file
        /// list argument.
        /// </summary>
        public void CreateTree(int parentWnd, int flags)
        {
        }

        public void GetFiles(int parentWnd, object fileList)
        {
            foreach (var id in _ids)
                new VaultFile(_vault, id).GetLatest();
        }
    }

    internal class BatchUpdate : IEdmBatchUpdate2
    {
        private readonly EdmVault5 _vault;
        private readonly List<Tuple<int, int, object, string>> _values = new List<Tuple<int, int, object, string>>();

        internal BatchUpdate(EdmVault5 vault)
        {
            _vault = vault;
        }

        public void SetVar(int fileId, int variableId, ref object value, string configuration) =>
            _values.Add(Tuple.Create(fileId, variableId, value, configuration));

        /// <summary>Writes the values of files checked out by the user; the others give errors.</summary>
        public int CommitUpdate(out EdmBatchError2[] errors)
        {
            var failed = new List<EdmBatchError2>();
            foreach (var v in _values)
            {
                var file = new VaultFile(_vault, v.Item1);
                if (file.LockedByUserID != _vault.UserId)
                    failed.Add(new EdmBatchError2 { mlErrorCode = EdmVault5.ErrNotCheckedOut });
                else
                    file.SetValue(v.Item2, v.Item4, v.Item3);
            }
            _values.Clear();
            errors = failed.ToArray();
            return errors.Length;
        }
    }

    internal class History : IEdmHistory2
    {
        private readonly EdmVault5 _vault;
        private readonly List<int> _ids = new List<int>();

        internal History(EdmVault5 vault)
        {
            _vault = vault;
        }

        public void AddFile(int fileId) => _ids.Add(fileId);

        /// <summary>The versions of the files, latest first.</summary>
        public void GetHistory(ref EdmHistoryItem[] items, int flags)
        {
            items = _ids.SelectMany(id => _vault.Find("file", id).Elements("version"))
                .Select(v => new EdmHistoryItem { mbsComment = (string)v.Attribute("comment") }).ToArray();
        }
    }

    /// <summary>Reads and replaces the references a file holds.</summary>
    internal class RawReferenceMgr : IEdmRawReferenceMgr
    {
        private readonly EdmVault5 _vault;
        private VaultFile _file;

        internal RawReferenceMgr(EdmVault5 vault)
        {
            _vault = vault;
        }

        public bool Open(string localPath)
        {
            _file = (VaultFile)_vault.GetFileFromPath(localPath, out _);
            return _file != null && File.Exists(localPath);
        }

        public void GetReferences(ref EdmRawReference[] references) =>
            references = _file.ReferencePaths.Select(p => new EdmRawReference { mbsIncludePath = p }).ToArray();

        public void UpdateReferences(EdmRawReference[] references) => _file.SetReferences(references.Select(r => r.mbsIncludePath));

        public void Close() => _file = null;
    }

    /// <summary>
    /// Computed BOM of a file: a row for the file (when asked) and one for each file it references, down the
    /// tree, with the number of references as quantity; columns for the name, configuration, ID, quantity
    /// and each vault variable. References carry no configuration, so rows below the top have none.
    /// </summary>
    internal class BomView : IEdmBomView
    {
        private readonly EdmBomColumn[] _columns;
        private readonly List<BomRow> _rows = new List<BomRow>();

        internal BomView(EdmVault5 vault, VaultFile file, string configuration, bool includeTop)
        {
            _columns = new[]
            {
                new EdmBomColumn { mbsCaption = "File Name", meType = EdmBomColumnType.FileName },
                new EdmBomColumn { mbsCaption = "Configuration", meType = EdmBomColumnType.ConfigurationName },
                new EdmBomColumn { mbsCaption = "ID", meType = EdmBomColumnType.FileId },
                new EdmBomColumn { mbsCaption = "Qty", meType = EdmBomColumnType.Quantity }
            }.Concat(vault.Root.Elements("variable").Select(v => new EdmBomColumn
            {
                mbsCaption = (string)v.Attribute("name"),
                meType = EdmBomColumnType.Variable,
                mlVariableID = (int)v.Attribute("id"),
                mlVariableType = (int)EdmVariableType.EdmVar_Text
            })).Select((c, i) => { c.mlColumnID = i; return c; }).ToArray();

            if (includeTop)
                _rows.Add(new BomRow(file, 0, 1, configuration));
            AddChildren(file, 1);
        }

        private void AddChildren(VaultFile file, int level)
        {
            foreach (var same in file.Referenced.GroupBy(f => f.ID))
            {
                _rows.Add(new BomRow(same.First(), level, same.Count(), ""));
                AddChildren(same.First(), level + 1);
            }
        }

        public void GetColumns(out EdmBomColumn[] columns) => columns = _columns;
        public void GetRows(out object[] rows) => rows = _rows.ToArray<object>();
    }

    internal class BomRow : IEdmBomCell
    {
        private readonly VaultFile _file;
        private readonly int _level;
        private readonly int _quantity;
        private readonly string _configuration;

        internal BomRow(VaultFile file, int level, int quantity, string configuration)
        {
            _file = file;
            _level = level;
            _quantity = quantity;
            _configuration = configuration;
        }

        public int GetItemID() => _file.ID;
        public int GetTreeLevel() => _level;
        public string GetPathName() => _file.Local;

        public void GetVar(int variableId, EdmBomColumnType type, out object value, out object computed, out string configuration, out bool readOnly)
        {
            switch (type)
            {
                case EdmBomColumnType.FileName: value = _file.Name; break;
                case EdmBomColumnType.ConfigurationName: value = _configuration; break;
                case EdmBomColumnType.FileId: value = _file.ID; break;
                case EdmBomColumnType.Quantity: value = _quantity; break;
                default: value = _file.GetValue(variableId, _configuration) ?? ""; break;
            }
            computed = value;
            configuration = _configuration;
            readOnly = true;
        }
    }
}
