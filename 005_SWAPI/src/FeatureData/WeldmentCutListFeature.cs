/*
 * Wraps a weldment cut-list feature. At construction it checks that the feature's type name is
 * exactly "WeldmentTableFeat", then fetches the specific cut-list object, whose table annotations
 * GetTableAnnotations returns as TableAnnotation wrappers.
 */
using SolidWorks.Interop.sldworks;
using System.Collections.Generic;

namespace SW_API.FeatureData
{
    public class WeldmentCutListFeature : Feature
    {
        internal SolidWorks.Interop.sldworks.WeldmentCutListFeature _data;
        internal string featureType = "WeldmentTableFeat";

        internal WeldmentCutListFeature(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) : base(feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE)
        {

            string type = feature.GetTypeName2();

            // The comparison is exact and case-sensitive, and a mismatch throws before _data is
            // set.
            if (type != featureType)
            {
                throw new SWAPIException("Unexpected feature type " + type + "! Should be " + featureType + ".");
            }

            _data = feature.GetSpecificFeature2();
        }

        public static WeldmentCutListFeature FromFeature(Feature feat)
        {
            return new WeldmentCutListFeature(feat._feature, feat._swInstance);
        }


        public List<TableAnnotation> GetTableAnnotations()
        {
            List<TableAnnotation> result = new List<TableAnnotation>();
            // A null or non-array result yields an empty list, so the method returns an empty list
            // rather than null.
            object[]? tables = _data.GetTableAnnotations() as object[];
            if (tables != null)
            {
                foreach (object o in tables)
                {
                    TableAnnotation t = new TableAnnotation(o as SolidWorks.Interop.sldworks.TableAnnotation);
                    result.Add(t);
                }
            }
            return result;
        }
    }
}
