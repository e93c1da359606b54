// Stands in for the PDM vault client. A vault is a subfolder, named after the vault, of the folder named
// by the environment variable PDM_VAULTS (default: <local application data>/PdmVaults). Its folders and
// files are real; IDs, versions, check-out state, variable values, references, users, groups and folder
// rights live in vault.xml in the vault folder; each checked-in version is kept in .versions/.
// Variables and groups are defined by adding <variable name="..."/> or <group name="..."/> to vault.xml.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace EPDM.Interop.epdm
{
    public class EdmVault5 : IEdmVault7, IEdmUserMgr5, IEdmVariableMgr5
    {
        /// <summary>Batch error: the file is not checked out by the logged-in user.</summary>
        internal const int ErrNotCheckedOut = 1;

        private XDocument _doc;
        private DateTime _readAt;
        private string _xmlPath;
        internal int UserId;

        public string Name { get; private set; }
        public string RootFolderPath { get; private set; }
        public bool IsLoggedIn => Name != null;

        private static string VaultsFolder => Environment.GetEnvironmentVariable("PDM_VAULTS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PdmVaults");

        private static string[] VaultNames() => Directory.Exists(VaultsFolder)
            ? Directory.GetDirectories(VaultsFolder).Select(Path.GetFileName).OrderBy(n => n).ToArray() : new string[0];

        /// <summary>
        /// The machine's user is logged in and no password is checked, unlike the PDM client's
        /// Login, which takes a user name, a password and a vault name.
        /// </summary>
        public void Login(string vaultName)
        {
            vaultName = string.IsNullOrEmpty(vaultName) ? VaultNames().FirstOrDefault() : vaultName;
            if (vaultName == null || !VaultNames().Contains(vaultName))
                throw new COMException("No vault " + vaultName + " in " + VaultsFolder);

            RootFolderPath = Path.Combine(VaultsFolder, vaultName);
            _xmlPath = Path.Combine(RootFolderPath, "vault.xml");
            _doc = null;
            if (!File.Exists(_xmlPath))
                new XDocument(new XElement("vault")).Save(_xmlPath);
            Name = vaultName;

            if (Folder("") == null)
                Root.AddFirst(new XElement("folder", new XAttribute("path", "")));
            // The machine's user is the vault user; records added to the file by hand get their IDs here.
            if (Find("user", Environment.UserName) == null)
                Root.Add(new XElement("user", new XAttribute("name", Environment.UserName)));
            foreach (var e in Root.Elements().Where(e => e.Attribute("id") == null).ToList())
                e.SetAttributeValue("id", NextId());
            Save();
            UserId = (int)Find("user", Environment.UserName).Attribute("id");
        }

        internal XElement Root
        {
            get
            {
                // Another vault object may have written the file since it was read.
                var at = File.GetLastWriteTimeUtc(_xmlPath);
                if (_doc == null || at != _readAt)
                {
                    _doc = XDocument.Load(_xmlPath);
                    _readAt = at;
                }
                return _doc.Root;
            }
        }

        internal void Save()
        {
            _doc.Save(_xmlPath);
            _readAt = File.GetLastWriteTimeUtc(_xmlPath);
        }

        internal int NextId() => Root.Elements().Select(e => (int?)e.Attribute("id") ?? 0).DefaultIfEmpty().Max() + 1;

        internal XElement Add(XElement e)
        {
            e.SetAttributeValue("id", NextId());
            Root.Add(e);
            Save();
            return e;
        }

        internal XElement Find(string kind, int id) => Root.Elements(kind).FirstOrDefault(e => (int)e.Attribute("id") == id);

        internal XElement Find(string kind, string name) =>
            Root.Elements(kind).FirstOrDefault(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));

        internal XElement Folder(string rel) =>
            Root.Elements("folder").FirstOrDefault(e => string.Equals((string)e.Attribute("path"), rel, StringComparison.OrdinalIgnoreCase));

        /// <summary>The vault path ('/'-separated, "" for the root) of a local path; null outside the vault.</summary>
        internal string Rel(string localPath)
        {
            if (localPath == null)
                return null;
            var full = Path.GetFullPath(localPath.Replace('\\', '/')).Replace('\\', '/').TrimEnd('/');
            var root = Path.GetFullPath(RootFolderPath).Replace('\\', '/').TrimEnd('/');
            if (string.Equals(full, root, StringComparison.OrdinalIgnoreCase))
                return "";
            return full.StartsWith(root + "/", StringComparison.OrdinalIgnoreCase) ? full.Substring(root.Length + 1) : null;
        }

        public object GetObject(EdmObjectType type, int id) =>
            type == EdmObjectType.EdmObject_File && Find("file", id) != null ? new VaultFile(this, id) : null;

        public IEdmFile5 GetFileFromPath(string path, out IEdmFolder5 folder)
        {
            folder = null;
            var rel = Rel(path);
            var folderElement = rel == null ? null : Folder(rel.Contains("/") ? rel.Substring(0, rel.LastIndexOf('/')) : "");
            var name = rel?.Substring(rel.LastIndexOf('/') + 1);
            var file = folderElement == null ? null : Root.Elements("file").FirstOrDefault(f =>
                (int)f.Attribute("folder") == (int)folderElement.Attribute("id") &&
                string.Equals((string)f.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
            if (file == null)
                return null;
            folder = new VaultFolder(this, (int)folderElement.Attribute("id"));
            return new VaultFile(this, (int)file.Attribute("id"));
        }

        public IEdmFolder5 GetFolderFromPath(string path)
        {
            var e = Folder(Rel(path));
            return e == null ? null : new VaultFolder(this, (int)e.Attribute("id"));
        }

        /// <summary>
        /// Only this stub's one batch error code gets a name and message, and any other code gives
        /// a generic text; the PDM client describes its error codes in general.
        /// </summary>
        public void GetErrorString(int code, out string name, out string message)
        {
            name = code == ErrNotCheckedOut ? "E_NOT_CHECKED_OUT" : "E_UNKNOWN";
            message = code == ErrNotCheckedOut ? "The file is not checked out by the logged-in user." : "Error " + code;
        }

        public object CreateUtility(EdmUtility type)
        {
            switch (type)
            {
                case EdmUtility.EdmUtil_BatchGet: return new BatchGet(this);
                case EdmUtility.EdmUtil_BatchUpdate: return new BatchUpdate(this);
                case EdmUtility.EdmUtil_History: return new History(this);
                case EdmUtility.EdmUtil_RawReference: return new RawReferenceMgr(this);
                default: return null;
            }
        }

        public void GetVaultViews(out EdmViewInfo[] views, bool loggedInOnly)
        {
            views = VaultNames().Where(n => !loggedInOnly || n == Name).Select(n => new EdmViewInfo
            {
                mbsVaultName = n,
                mbsPath = Path.Combine(VaultsFolder, n),
                mbLoggedIn = n == Name ? 1 : 0
            }).ToArray();
        }

        public IEdmFile5[] FindFiles(string folderPath, string fileName)
        {
            var rel = Rel(folderPath);
            return Root.Elements("file")
                .Where(f => string.Equals((string)f.Attribute("name"), fileName, StringComparison.OrdinalIgnoreCase))
                .Select(f => new VaultFile(this, (int)f.Attribute("id")))
                .Where(f => rel == "" || string.Equals(f.Folder.Rel, rel, StringComparison.OrdinalIgnoreCase)
                    || f.Folder.Rel.StartsWith(rel + "/", StringComparison.OrdinalIgnoreCase))
                .ToArray();
        }

        public IEdmUser5 GetLoggedInUser() => new VaultRecord(this, "user", UserId);

        public IEdmUser5 GetUser(string name) => Record("user", name);

        public IEdmUser5 AddUser(string name, string password)
        {
            if (Find("user", name) != null)
                throw new COMException("User " + name + " already exists.");
            // Only a hash of the password is kept.
            var hash = Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(password ?? "")));
            var e = Add(new XElement("user", new XAttribute("name", name), new XAttribute("password", hash)));
            return new VaultRecord(this, "user", (int)e.Attribute("id"));
        }

        public void RemoveUser(int userId)
        {
            Find("user", userId).Remove();
            Root.Descendants("member").Concat(Root.Descendants("right")).Where(e => (int)e.Attribute("id") == userId).Remove();
            Save();
        }

        public IEdmUserGroup5 GetUserGroup(string name) => Record("group", name);

        public void SetFolderRights(int folderId, int userOrGroupId, int rights)
        {
            var folder = Find("folder", folderId);
            folder.Elements("right").Where(e => (int)e.Attribute("id") == userOrGroupId).Remove();
            folder.Add(new XElement("right", new XAttribute("id", userOrGroupId), new XAttribute("flags", rights)));
            Save();
        }

        public IEdmVariable5 GetVariable(string name) => Record("variable", name);

        private VaultRecord Record(string kind, string name)
        {
            var e = Find(kind, name);
            return e == null ? null : new VaultRecord(this, kind, (int)e.Attribute("id"));
        }
    }
}
