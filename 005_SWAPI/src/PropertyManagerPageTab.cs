/*
 * Wraps a PropertyManager page tab COM object in RM_RELEASE mode; _pmpTab reads and writes the
 * shared ComObject, casting it to the tab interface.
 */
using SolidWorks.Interop.sldworks;

namespace SW_API
{
    public class PropertyManagerPageTab : SWComObject
    {
        internal SolidWorks.Interop.sldworks.PropertyManagerPageTab _pmpTab
        {
            get { return ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageTab; }
            set { ComObject = value; }
        }

        internal PropertyManagerPageTab(SolidWorks.Interop.sldworks.PropertyManagerPageTab pmpTab)
            : base(pmpTab, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _pmpTab = pmpTab;
        }
    }
}
