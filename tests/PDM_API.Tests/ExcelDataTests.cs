using NPOI.XSSF.UserModel;
using PDM_API.Excel;
using System;
using System.IO;
using System.Linq;
using Xunit;

public class ExcelDataTests
{
    internal static void AddSheet(XSSFWorkbook workbook, string name, params object[][] rows)
    {
        var sheet = workbook.CreateSheet(name);
        for (int r = 0; r < rows.Length; r++)
        {
            var row = sheet.CreateRow(r);
            for (int c = 0; c < rows[r].Length; c++)
            {
                if (rows[r][c] is bool b)
                    row.CreateCell(c).SetCellValue(b);
                else if (rows[r][c] is string s)
                    row.CreateCell(c).SetCellValue(s);
            }
        }
    }

    [Fact]
    public void ReadsTheUserAndRenameSheets()
    {
        var rights = typeof(ExcelData.FolderPermissions).GetProperties().Where(p => p.PropertyType == typeof(bool)).Select(p => p.Name).ToArray();
        var workbook = new XSSFWorkbook();
        AddSheet(workbook, "USER_DEF",
            new object[] { "USERNAME", "PASSWORD", "HOME_FOLDER", "ACTIVE", "RECREATE" },
            new object[] { "bob", "secret", "Users/bob", true },
            new object[] { "ann", "other", null, false, true });
        AddSheet(workbook, "FOLDER_PERMISSIONS",
            new object[] { "FOLDER", "USERNAME", "GROUPNAME" }.Concat(rights).ToArray(),
            new object[] { "Users/bob", "bob", null }.Concat(rights.Select(r =>
                r == "ReadFileContents" || r == "CheckOutFile" || r == "DeleteFile" ? "x" : r == "Destroy" ? "X" : null)).ToArray());
        AddSheet(workbook, "USER_GROUPS", new object[] { "USERNAME", "GROUPNAME" }, new object[] { "bob", "Designers" });
        AddSheet(workbook, "RENAME_DIR",
            new object[] { "PDM_PATH", "NEW_NAME", "RENAME_TYPE" },
            new object[] { "Projects\\A", "B", "RENAME" },
            new object[] { "Projects\\C", null, "RENAME" });
        AddSheet(workbook, "RENAME_FILE",
            new object[] { "PDM_NAME", "NEW_NAME", "RENAME_TYPE" },
            new object[] { "Bracket.SLDPRT", "bracket.SLDPRT", "CASE" });
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
        using (var stream = File.Create(path))
            workbook.Write(stream);

        var data = new ExcelData(path);
        File.Delete(path);

        var users = data.GetUserDefs().ToArray();
        Assert.Equal(new[] { "bob", "ann" }, users.Select(u => u.Username));
        Assert.True(users[0].Active && !users[0].Recreate && users[0].HomeFolder == "Users/bob" && users[0].Password == "secret");
        Assert.True(!users[1].Active && users[1].Recreate && users[1].HomeFolder == null);

        var permission = Assert.Single(data.GetFolderPermissions());
        Assert.Equal("Users/bob", permission.Folder);
        Assert.Null(permission.Groupname);
        Assert.Equal(7, permission.GetPdmFlagsState());

        var group = Assert.Single(data.GetUserGroups());
        Assert.Equal("Designers", group.Groupname);

        var dir = Assert.Single(data.GetRenameDirs());
        Assert.True(dir.IsTrueRename());
        Assert.Equal("\\Projects\\A\\", dir.NormalizedPath);

        var file = data.GetRenameFiles()["bracket.sldprt"];
        Assert.False(file.IsTrueRename());
        Assert.Equal("bracket.SLDPRT", file.NewFileName);
    }
}
