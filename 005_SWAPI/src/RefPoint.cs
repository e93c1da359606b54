using SolidWorks.Interop.sldworks;

namespace SW_API
{
    /// <summary>
    /// Wraps a reference point feature, releasing it on disposal.
    /// </summary>
    public class RefPoint : Feature
    {
        internal SolidWorks.Interop.sldworks.RefPoint _refPoint;

        /// <summary>
        /// Returns a Reference Point.
        /// </summary>
        /// <param name="refPoint">The ReferencePoint.</param>
        /// <param name="swInstance">The SW instance.</param>
        internal RefPoint(SolidWorks.Interop.sldworks.RefPoint refPoint, SldWorks swInstance)
            : base(refPoint as SolidWorks.Interop.sldworks.Feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _refPoint = refPoint;
        }

        /// <summary>
        /// Gets the point.
        /// </summary>
        /// <value>
        /// The point.
        /// </value>
        public MathPoint Point => new MathPoint(_refPoint.GetRefPoint());
    }
}
