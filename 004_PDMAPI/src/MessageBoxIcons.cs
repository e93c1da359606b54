/*
 * Result and style codes for message boxes. MBoxType holds button layouts (0 to 5) and icon values
 * (0x20 and above), and the two ranges do not overlap.
 */
namespace PDM_API
{
    public enum MBoxResult
    {
        OK =     1,
        Cancel = 2,
        Abort =  3,
        Retry =  4,
        Ignore = 5,
        Yes =    6,
        No =     7,
        OkAll =  8,
        YesAll = 9,
        NoAll = 10
    }

    // ----------------------------------------------------------------------------
    public enum MBoxType
    {
        OkOnly = 0,
        OKCancel = 1,

        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5,

        Icon_Question = 0x20,
        Icon_Warning = 0x30,
        Icon_Information = 0x40
    }
}
