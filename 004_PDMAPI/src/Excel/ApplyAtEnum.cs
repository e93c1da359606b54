/*
 * Level at which a custom property update applies. ConfigurationLevel has no explicit value, so it
 * takes 2.
 */
namespace PDM_API.Excel
{
    public enum ApplyAtEnum
    {
        Both = 0,

        DocumentLevel = 1,

        ConfigurationLevel
    }
}
