/*
 * Wraps a SolidWorks feature as an extrusion, throwing SWAPIException in the constructor unless
 * the feature's type name is "Extrusion".
 */
using SolidWorks.Interop.sldworks;
using SystemEx;

namespace SW_API
{
    public class Extrude : Feature
    {
        private const string featureType = "Extrusion";

        internal Extrude(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) 
            : base(feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE)
        {
            if (feature.GetTypeName2() != featureType)
                throw new SWAPIException("Cannot create ComponentPattern feature with incorrect type: " + feature.GetTypeName2() + ". Expected " + featureType);
        }
    }
}
