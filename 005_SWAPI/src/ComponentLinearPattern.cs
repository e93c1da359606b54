/*
 * Wraps a SOLIDWORKS feature whose type must be LocalLPattern, and lets callers read and replace
 * its list of skipped pattern instances. Writing goes through the feature data object, then
 * selection access, then a definition modify, in that order.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class ComponentLinearPattern : Feature
    {
        private const string featureType = "LocalLPattern";

        internal ComponentLinearPattern(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) : base(feature, swInstance, ReleaseMode.RM_RELEASE)
        {
            // The type check runs after the base constructor has already taken the feature, so a
            // feature of the wrong type throws here.
            if (feature.GetTypeName2() != featureType)
            {
                throw new SWAPIException("Cannot create ComponentPattern feature with incorrect type: " + feature.GetTypeName2() + ". Expected LocalLPattern");
            }
        }

        public void SetSkippedInstances(int[] array, AssemblyDocument assemblyDoc)
        {
            try
            {
                // AccessSelections must succeed before the skipped array is set and the definition
                // is modified. Any failure, including the ones thrown here, is rethrown wrapped as
                // FunctionFailedError.
                var data = GetLocalLinearPatternFeatureData();

                if(!data.AccessSelections(assemblyDoc, null))
                {
                    throw new SWAPIException("AccessSelections failed.");
                }

                data.setSkippedItemArray(array);

                if(!SWExtension.SW_ModifyDefinition(_feature, data._data, assemblyDoc._modelDoc, null))
                {
                    throw new SWAPIException("SW_ModifyDefinition failed.");
                }

            }
            catch(System.Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }

        public int[] GetSkippedInstances()
        {
            return GetLocalLinearPatternFeatureData()._data.SkippedItemArray as int[];
        }

        public void setSkippedItemArray(int[] skippedItemArray)
        {

        }

    }
}
