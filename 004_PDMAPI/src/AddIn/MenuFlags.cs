/*
 * Menu option values. Each nonzero member is a distinct single bit.
 */
namespace PDM_API.AddIn
{
    public enum MenuFlags : int
    {
        Nothing = 0,
        OnlyFiles = 2,
        OnlySingleSelection = 8,
        MustHaveSelection = 1,
        ContextMenuItem = 1024
    }
}
