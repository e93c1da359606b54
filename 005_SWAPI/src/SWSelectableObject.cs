/*
 * Abstract base for SolidWorks wrappers that can be selected; the release mode defaults to
 * RM_RELEASE and goes to the base.
 */
using SolidWorks.Interop.sldworks;

namespace SW_API
{
    public abstract class SWSelectableObject : SWComObject
    {
        public SWSelectableObject(object comObject, ReleaseMode releaseMode = ReleaseMode.RM_RELEASE) : base(comObject, releaseMode)
        { 
        }

        /// <summary>
        /// By default this reports failure; derived wrappers override it to perform the selection.
        /// </summary>
        public virtual bool Select(bool append, SelectData selectData)
        {
            return false;
        }
    }
}
