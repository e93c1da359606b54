using EPDM.Interop.epdm;
using PDM_API;
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// PdmFile and PdmBatchUpdate on replacement vaults in a temporary folder named by PDM_VAULTS.
/// </summary>
public partial class PdmVaultTests : IDisposable
{
    static readonly string Vaults = Path.Combine(Path.GetTempPath(), "pdm-vaults-" + Guid.NewGuid().ToString("N"));

    static PdmVaultTests()
    {
        Environment.SetEnvironmentVariable("PDM_VAULTS", Vaults);
    }

    public void Dispose()
    {
        if (Directory.Exists(Vaults))
            Directory.Delete(Vaults, true);
    }

    static PdmVault NewVault(string vaultXml = null)
    {
        var name = Guid.NewGuid().ToString("N");
        Directory.CreateDirectory(Path.Combine(Vaults, name));
        if (vaultXml != null)
            File.WriteAllText(Path.Combine(Vaults, name, "vault.xml"), vaultXml);
        var vault = new PdmVault();
        vault.LoginIfNeeded(name);
        return vault;
    }

    static PdmFile AddFile(PdmVault vault, string name)
    {
        var path = Path.Combine(vault.RootFolderLocalPath, name);
        File.WriteAllText(path, name);
        return vault.AddFile(path);
    }

    [Fact]
    public void CheckOutAndCheckInMakeVersionsWithComments()
    {
        var vault = NewVault();
        var source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(source, "first");
        var folder = vault.AddFolder(Path.Combine(vault.RootFolderLocalPath, "Projects", "A"));

        var file = vault.AddFile(folder, source);
        Assert.True(file.IsLockedByMe());
        file.CheckIn("added");
        Assert.False(file.IsLocked);
        Assert.Equal(1, file.GetLocalVersionNo());

        file.CheckOut();
        Assert.True(file.IsLockedByMe());
        var local = file.GetLocalPath();
        Assert.Equal(file.ID, vault.GetFileByPath(local).ID);
        File.WriteAllText(local, "second");
        file.CheckIn("changed");
        Assert.Equal(2, file.GetLocalVersionNo());
        Assert.Equal("changed", file.GetLatestComment());

        file.CheckOut();
        File.WriteAllText(local, "dropped");
        file.UndoCheckOut();
        Assert.Equal("second", File.ReadAllText(local));
        Assert.False(file.IsLocked);
    }

    [Fact]
    public void FileVariablesAreSetPerConfigurationThroughBatchUpdate()
    {
        var vault = NewVault("<vault><variable name=\"Description\"/></vault>");
        var file = AddFile(vault, "bracket.sldprt");

        using (var batch = new PdmBatchUpdate(vault))
        {
            batch.SetFileVariable(file.ID, "Description", "Default", "Bracket");
            batch.Commit();
        }
        Assert.Equal("Bracket", file.GetVariableValue("Description", "Default"));
        Assert.Null(file.GetVariableValue("Description", "Other"));

        file.CheckIn("described");
        Assert.Throws<Exception>(() => new PdmBatchUpdate(vault).SetFileVariable(file.ID, "Description", "Default", "Other"));
        Assert.Throws<NullReferenceException>(() => new PdmBatchUpdate(vault).SetFileVariable(file.ID, "Missing", "Default", "x"));
    }

    [Fact]
    public void ReferencesBetweenFilesAreFollowed()
    {
        var vault = NewVault();
        var assembly = AddFile(vault, "top.sldasm");
        var part = AddFile(vault, "bracket.sldprt");
        var bolt = AddFile(vault, "bolt.sldprt");

        assembly.UpdateRawReferences(new[] { new PdmRawReference(new EdmRawReference { mbsIncludePath = part.GetLocalPath() }) });
        part.UpdateRawReferences(new[] { new PdmRawReference(new EdmRawReference { mbsIncludePath = bolt.GetLocalPath() }) });

        Assert.Equal(new[] { part.GetLocalPath(), bolt.GetLocalPath() }, assembly.GetAllRawReferences().Select(r => r.IncludePath));
        Assert.Equal(part.ID, assembly.GetReferences().Single().GetReferenceId());
        var tree = assembly.GetAllReferences();
        Assert.NotNull(tree.Reference);
        Assert.Empty(Assert.Single(Assert.Single(tree.Children).Children).Children);
    }
}
