// Stands in for the CAD host's Document Manager (SolidWorks.Interop.swdocumentmgr), which reads documents
// without the application. It needs a licence key and no valid key exists here, so the class factory
// refuses every key: GetApplication gives null and code that needs it stops there.
namespace SolidWorks.Interop.swdocumentmgr
{
    public partial class SwDMClassFactoryClass
    {
        public object GetApplication(string licenseKey) => null;
    }
}
