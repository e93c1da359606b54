using System;
using System.Runtime.InteropServices;

namespace SW_API
{


    /// <summary>
    /// A COM object wrapper that allows deterministic COM cleanup calls.
    /// </summary>
    public class SWComObject : IDisposable
    {
        public enum ReleaseMode
        {
            RM_NONE = 0,
            RM_RELEASE = 1,
            RM_FINAL_RELEASE = 2,
        }
        public object ComObject;

        public ReleaseMode ComObjectReleaseMode { get; set; }

        /// <summary>
        /// By default, disposal releases one reference.
        /// </summary>
        public SWComObject(object comObject, ReleaseMode releaseMode = ReleaseMode.RM_RELEASE)
        {
            ComObject = comObject;
            ComObjectReleaseMode = releaseMode;
        }

        /// <summary>
        /// Releases the unmanaged COM resources represented by this object.
        /// </summary>
        public virtual void Dispose()
        {
            if (ComObject == null)
                return;
            // A managed object (the host stand-in) has no COM reference count to release.
            if (Marshal.IsComObject(ComObject))
            {
                // RM_NONE matches neither branch, so the reference count is left to the caller.
                if (ComObjectReleaseMode == ReleaseMode.RM_FINAL_RELEASE)
                    Marshal.FinalReleaseComObject(ComObject);
                else if (ComObjectReleaseMode == ReleaseMode.RM_RELEASE)
                    Marshal.ReleaseComObject(ComObject);
            }
            // Clearing the field makes a second Dispose call return early instead of releasing
            // again.
            ComObject = null;
        }

        ~SWComObject()
        {

        }
    }
}
