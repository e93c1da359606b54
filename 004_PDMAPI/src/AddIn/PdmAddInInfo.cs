/*
 * Value record holding add-in identity text, its own version, and the required major and minor
 * version.
 */
namespace PDM_API.AddIn
{
    public struct PdmAddInInfo
    {
        public string AddInName;
        public string Company;
        public string Description;
        public int AddInVersion;
        public int RequiredVersionMajor;
        public int RequiredVersionMinor;
    }
}
