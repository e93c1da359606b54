/*
 * Permission bits for a folder access entry. Each member is a distinct single bit, so several
 * rights combine with bitwise OR into one int mask. ExcelData.FolderPermissions.GetPdmFlagsState
 * builds such a mask; for example, ReadFileContents with CheckOutFile gives 0x1 | 0x2 = 0x3.
 */
namespace PDM_API.Enums
{
    public enum RightFlags
    {
        ActivateComputedBom = 0x00000400,
        AddOrRenameFile = 0x00000008,
        AddOrRenameFolder = 0x01000000,
        CanOverwriteLatestVersionDuringCheckIn = 0x02000000,
        CanUpdateTheDesignOfCards = 0x00010000,
        CheckOutFile = 0x00000002,
        DeleteFile = 0x00000004,
        DeleteFolder = 0x00000040,
        Destroy = 0x00000100,
        EditFolderCardData = 0x00000200,
        EditVersionFreeVariableData = 0x00100000,
        MaySeeFilesBeforeInitialCheckIn = 0x00400000,
        MoveFile = 0x00200000,
        MoveFolder = 0x00800000,
        ReadFileContents = 0x00000001,
        RecoverFilesFromRecycleBin = 0x00000080,
        RestoreFileFromColdStorage = 0x00080000,
        Rollback = 0x00040000,
        SeeComputedBOM = 0x00000800,
        SetRevision = 0x00000020,
        ShareFileToAnotherFolder = 0x00000010,
        ShowWorkingVersionsOfFiles = 0x00020000
    }
}
