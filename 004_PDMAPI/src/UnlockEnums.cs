/*
 * Enums for an unlock operation: progress categories, event kinds, messages and reply codes. Every
 * value is set explicitly, so reordering members changes no number. UnlockOpReply begins at -1 for
 * Error and jumps from 1 to 10.
 */
namespace PDM_API
{
    public enum ProgressType
    {
        Operation = 1,
        FileTransfer = 2,
        UpdateReference = 3
    }

    public enum UnlockEvent
    {
        ReadingFileRefs = 1,
        UnlockFile = 2,
        CompressingTree = 3
    }

    public enum UnlockEventMsg
    {
        ReadingDbFileInfo = 1
    }

    public enum UnlockOpMsg
    {
        DuplicateUniqueVar = 1,
        MissingMandatoryVar = 2,
        UnknownFileFormat = 3,
        UndoLockModified = 4,
        AdminUndoLock = 5,
        LocalFileNotFound = 6,
        LocalFileShareError = 7,
        AdminUnlock = 8,
        CircularReference = 9
    }

    public enum UnlockOpReply
    {
        Error = -1,
        OK = 0,
        Cancel = 1,
        ClearVar = 10,
        SkipFile = 11,
        Retry = 12
    }
}
