/*
 * Wraps a SOLIDWORKS feature and accepts only one whose type name is exactly CutThin.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    /// <summary>
    /// Class that represents a SOLIDWORKS thin cut feature.
    /// </summary>
    public class CutThin : Feature
    {
        private const string featureType = "CutThin";

        internal CutThin(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) : base(feature, swInstance, ReleaseMode.RM_RELEASE)
        {
            // The check runs after the base constructor has taken the feature, and a mismatch
            // throws SWAPIException naming the actual type.
            if (feature.GetTypeName2() != featureType)
            {
                throw new SWAPIException("Cannot create ComponentPattern feature with incorrect type: " + feature.GetTypeName2() + ". Expected CutThin");
            }
        }
    }
}
