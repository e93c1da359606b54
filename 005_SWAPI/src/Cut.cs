/*
 * Wraps a SOLIDWORKS feature and rejects any feature whose type name is not exactly Cut.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    /// <summary>
    /// Class that represents a SOLIDWORKS cut feature.
    /// </summary>
    public class Cut : Feature
    {

        private const string featureType = "Cut";

        internal Cut(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) : base(feature, swInstance, ReleaseMode.RM_RELEASE)
        {
            // The comparison is exact and case-sensitive, so other cut types such as CutThin are
            // refused with an SWAPIException.
            if (feature.GetTypeName2() != featureType)
            {
                throw new SWAPIException("Cannot create ComponentPattern feature with incorrect type: " + feature.GetTypeName2() + ". Expected Cut");
            }
        }
    }
}
