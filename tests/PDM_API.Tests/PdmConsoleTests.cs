/*
 * Runs the admin console's entry point end to end against vaults kept on disk under one temporary
 * folder. The static constructor points PDM_VAULTS at that folder before any vault is opened.
 * NewVault creates a vault directory, optionally seeded with a vault.xml, and logs in; AddSheet
 * and Save build the NPOI workbooks the console reads. Each test calls Program.Main with
 * command-line arguments, then checks the exit code, the vault's folders and files, and its
 * vault.xml. Dispose deletes the whole folder after each test.
 */
using NPOI.XSSF.UserModel;
using PDM_API;
using PDM_API.Excel;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// The admin console's Users and Rename operations on replacement vaults in a temporary folder named by PDM_VAULTS,
/// with workbooks written here.
/// </summary>
public class PdmConsoleTests : IDisposable
{
    /// <summary>
    /// Static, so the GUID is drawn once and every test in the run shares this root. The GUID keeps
    /// the root apart from other runs in the same temp directory.
    /// </summary>
    static readonly string Vaults = Path.Combine(Path.GetTempPath(), "pdm-vaults-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The environment variable is process-wide and is set before any member of the class runs, so
    /// every PdmVault made here resolves its vaults under Vaults.
    /// </summary>
    static PdmConsoleTests()
    {
        Environment.SetEnvironmentVariable("PDM_VAULTS", Vaults);
    }

    public void Dispose()
    {
        // A test that makes no vault and saves no workbook may leave no folder, and
        // Directory.Delete throws DirectoryNotFoundException on a missing path. Later tests
        // recreate the root through CreateDirectory.
        if (Directory.Exists(Vaults))
            Directory.Delete(Vaults, true);
    }

    static PdmVault NewVault(string vaultXml = null)
    {
        // A GUID name keeps each vault apart from the others under the shared root.
        var name = Guid.NewGuid().ToString("N");
        Directory.CreateDirectory(Path.Combine(Vaults, name));
        // vault.xml is written before LoginIfNeeded, so it is already there when the vault is
        // opened (for example, the Designers group in the Users test).
        if (vaultXml != null)
            File.WriteAllText(Path.Combine(Vaults, name, "vault.xml"), vaultXml);
        var vault = new PdmVault();
        vault.LoginIfNeeded(name);
        return vault;
    }

    static PdmFile AddFile(PdmVault vault, string name)
    {
        // The file is written into the vault's local folder first, with its own name as content,
        // and only then handed to AddFile. File.WriteAllText does not create parent folders, so
        // the caller must create them beforehand.
        var path = Path.Combine(vault.RootFolderLocalPath, name);
        File.WriteAllText(path, name);
        return vault.AddFile(path);
    }

    static void AddSheet(XSSFWorkbook workbook, string name, params object[][] rows)
    {
        // Array r becomes sheet row r, so the first array is the header row.
        var sheet = workbook.CreateSheet(name);
        for (int r = 0; r < rows.Length; r++)
        {
            var row = sheet.CreateRow(r);
            for (int c = 0; c < rows[r].Length; c++)
            {
                // Only bool and string values make a cell. A null leaves the cell unmade, which is
                // how the tests leave a column empty.
                if (rows[r][c] is bool b)
                    row.CreateCell(c).SetCellValue(b);
                else if (rows[r][c] is string s)
                    row.CreateCell(c).SetCellValue(s);
            }
        }
    }

    static string Save(XSSFWorkbook workbook)
    {
        // Workbooks are saved under the vault root, so Dispose removes them with the vaults.
        var path = Path.Combine(Vaults, Guid.NewGuid().ToString("N") + ".xlsx");
        using (var stream = File.Create(path))
            workbook.Write(stream);
        return path;
    }

    [Fact]
    public void UsersMakesUsersHomeFoldersRightsAndGroupMembers()
    {
        // The group exists before the run, so both the permission row and the membership rows can
        // name it.
        var vault = NewVault("<vault><group name=\"Designers\"/></vault>");
        var readme = Path.Combine(Vaults, "readme.txt");
        File.WriteAllText(readme, "welcome");
        // One permission column per bool property of FolderPermissions, in reflection order. The
        // rows below put "x" only under ReadFileContents and CheckOutFile.
        var rights = typeof(ExcelData.FolderPermissions).GetProperties().Where(p => p.PropertyType == typeof(bool)).Select(p => p.Name).ToArray();
        var workbook = new XSSFWorkbook();
        // bob has a home folder and ann has none. old is inactive. No row gives a value under
        // RECREATE.
        AddSheet(workbook, "USER_DEF",
            new object[] { "USERNAME", "PASSWORD", "HOME_FOLDER", "ACTIVE", "RECREATE" },
            new object[] { "bob", "secret", "Users/bob", true },
            new object[] { "ann", "other", null, true },
            new object[] { "old", "gone", "Users/old", false });
        AddSheet(workbook, "FOLDER_PERMISSIONS",
            new object[] { "FOLDER", "USERNAME", "GROUPNAME" }.Concat(rights).ToArray(),
            new object[] { "Users/bob", "bob", null }.Concat(rights.Select(r => r == "ReadFileContents" || r == "CheckOutFile" ? "x" : null)).ToArray(),
            new object[] { "Users/bob", null, "Designers" }.Concat(rights.Select(r => r == "ReadFileContents" ? "x" : null)).ToArray());
        AddSheet(workbook, "USER_GROUPS", new object[] { "USERNAME", "GROUPNAME" },
            new object[] { "bob", "Designers" }, new object[] { "ann", "Designers" });

        // An exit code of 0 means the whole Users operation succeeded.
        Assert.Equal(0, PDM_API.Console.Program.Main(new[] { "Users", "--vaultname", vault.Name, "--inputexcelpath", Save(workbook), "--inputuserreadmepath", readme }));

        // The inactive user is removed, and so is the home folder its row names.
        Assert.Null(vault.GetUser("old"));
        Assert.False(Directory.Exists(Path.Combine(vault.RootFolderLocalPath, "Users", "old")));
        // The readme is copied into bob's home folder and left checked in, unlocked, with the
        // console's comment.
        var file = vault.GetFileByPath(Path.Combine(vault.RootFolderLocalPath, "Users", "bob", "readme.txt"));
        Assert.False(file.IsLocked);
        Assert.Equal("Auto checking by swtools.", file.GetLatestComment());
        var xml = XDocument.Load(Path.Combine(vault.RootFolderLocalPath, "vault.xml")).Root;
        // Users and groups share the id space in vault.xml and are found by their name attribute.
        var ids = new[] { "bob", "ann", "Designers" }.Select(n => xml.Elements().Single(e => (string)e.Attribute("name") == n).Attribute("id").Value).ToArray();
        var home = xml.Elements("folder").Single(e => (string)e.Attribute("path") == "Users/bob");
        // bob marked ReadFileContents and CheckOutFile, and the test expects flags 3. Designers
        // marked ReadFileContents alone and expects 1. The rights are listed in sheet order.
        Assert.Equal(new[] { ids[0] + ":3", ids[2] + ":1" }, home.Elements("right").Select(r => r.Attribute("id").Value + ":" + r.Attribute("flags").Value));
        // Both USER_GROUPS rows become members of the single group, in sheet order.
        Assert.Equal(new[] { ids[0], ids[1] }, xml.Elements("group").Single().Elements("member").Select(m => m.Attribute("id").Value));
    }

    [Fact]
    public void RenameFixesCaseThroughSqlThenRenamesThroughTheVault()
    {
        var vault = NewVault();
        // The folder is lower-case c on disk while the sheet names Projects\C, so the CASE row has
        // to match the folder regardless of case.
        Directory.CreateDirectory(Path.Combine(vault.RootFolderLocalPath, "Projects", "A"));
        Directory.CreateDirectory(Path.Combine(vault.RootFolderLocalPath, "Projects", "c"));
        var bracket = AddFile(vault, Path.Combine("Projects", "A", "bracket.sldprt"));
        var plate = AddFile(vault, Path.Combine("Projects", "c", "plate.sldprt"));
        var workbook = new XSSFWorkbook();
        // A RENAME row gives a new name. A CASE row changes only the letter case of the same name.
        AddSheet(workbook, "RENAME_DIR",
            new object[] { "PDM_PATH", "NEW_NAME", "RENAME_TYPE" },
            new object[] { "Projects\\A", "B", "RENAME" },
            new object[] { "Projects\\C", "C", "CASE" });
        AddSheet(workbook, "RENAME_FILE",
            new object[] { "PDM_NAME", "NEW_NAME", "RENAME_TYPE" },
            new object[] { "bracket.sldprt", "holder.sldprt", "RENAME" },
            new object[] { "Plate.sldprt", "Plate.SLDPRT", "CASE" });
        // Port 0 lets the OS pick a free port. The listener is stopped straight away so the SQL
        // server thread can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // A background thread does not keep the test process alive after the test ends.
        new Thread(() => PdmSqlServer.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
        // Tries to connect until one attempt succeeds or 5000 ms pass, so Main does not run before
        // the server is listening.
        SpinWait.SpinUntil(() => { try { new TcpClient("localhost", port).Close(); return true; } catch (SocketException) { return false; } }, 5000);
        var connection = $"Server=localhost,{port};Database={vault.Name};User ID=pdm;Password=pdm;Encrypt=false";

        // Rename takes its SQL Server connection string as an option, alongside the workbook path.
        Assert.Equal(0, PDM_API.Console.Program.Main(new[] { "Rename", "--vaultname", vault.Name, "--excelconfigpath", Save(workbook), "--sqlserverconnectionstring", connection }));

        var projects = Path.Combine(vault.RootFolderLocalPath, "Projects");
        // Projects\A is renamed to B, and lower-case c becomes C.
        Assert.Equal(new[] { "B", "C" }, Directory.GetDirectories(projects).Select(Path.GetFileName).OrderBy(n => n));
        // The moved file keeps its ID, so it was renamed in the vault rather than added again.
        Assert.Equal(bracket.ID, vault.GetFileByPath(Path.Combine(projects, "B", "holder.sldprt")).ID);
        // Only the file's case changes, and just one file remains in the folder.
        Assert.Equal(new[] { "Plate.SLDPRT" }, Directory.GetFiles(Path.Combine(projects, "C")).Select(Path.GetFileName));
        var xml = XDocument.Load(Path.Combine(vault.RootFolderLocalPath, "vault.xml")).Root;
        // The case change is also written into vault.xml, both for the folder path and for the
        // file name.
        Assert.Contains(xml.Elements("folder"), e => (string)e.Attribute("path") == "Projects/C");
        Assert.Equal("Plate.SLDPRT", (string)xml.Elements("file").Single(e => (int)e.Attribute("id") == plate.ID).Attribute("name"));
    }

    [Fact]
    public void MissingOptionsAndOperationsWithoutClassEndTheRun()
    {
        // Console.Error is redirected so the test can read what Main reports.
        var error = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(error);
        try
        {
            // A missing required option makes Main return 1 and name the option.
            Assert.Equal(1, PDM_API.Console.Program.Main(new[] { "Users" }));
            Assert.Contains("Required option 'inputexcelpath' is missing.", error.ToString());
            // Clearing the writer lets the next assertion see only the second run's output.
            error.GetStringBuilder().Clear();
            // MigrateFiles is accepted with its options but has no implementation, and that alone
            // is written to stderr.
            Assert.Equal(1, PDM_API.Console.Program.Main(new[] { "MigrateFiles", "--sourcedir", "x" }));
            Assert.Equal("Operation MigrateFiles has no implementation." + Environment.NewLine, error.ToString());
        }
        finally
        {
            // Restored in finally, so a failed assertion does not leave later tests writing into
            // the StringWriter.
            Console.SetError(stderr);
        }
    }
}
