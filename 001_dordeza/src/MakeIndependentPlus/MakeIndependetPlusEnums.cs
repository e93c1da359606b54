/*
 * Defines two enums: which custom property sets to clear, and message severity levels.
 */
namespace dordeza.MakeIndependentPlus
{
    internal enum ClearCustomProps
    {
        CustomProps,
        ActiveConfigProps,
        Both
    }

    internal enum MessageType
    {
        Info,
        Warning,
        Error
    }
}
