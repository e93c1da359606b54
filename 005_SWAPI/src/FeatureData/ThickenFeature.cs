/*
 * Wraps an existing thicken feature, reads its ThickenFeatureData definition when constructed, and
 * throws SWAPIException if no definition is returned.
 */
using SolidWorks.Interop.sldworks;

namespace SW_API.FeatureData
{
    public class ThickenFeature : Feature
    {
        internal SolidWorks.Interop.sldworks.ThickenFeatureData _data;
        internal string featureType = "Thicken";

        internal ThickenFeature(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) : base(feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _data = feature.GetDefinition();

            if (_data == null)
            {
                throw new SWAPIException("Could not retrive " + featureType + " definition data!");
            }
        }
    }
}
