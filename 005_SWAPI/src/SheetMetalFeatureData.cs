/*
 * Wraps SolidWorks sheet metal feature data and exposes its thickness and its selection access.
 */
namespace SW_API
{
    public class SheetMetalFeatureData
    {
        internal SolidWorks.Interop.sldworks.SheetMetalFeatureData _data;

        public SheetMetalFeatureData() { }

        internal SheetMetalFeatureData(SolidWorks.Interop.sldworks.SheetMetalFeatureData data)
        {
            _data = data;
        }

        /// <summary>
        /// Pair with Release. Both null arguments give no top document or component context.
        /// </summary>
        public void Access()
        {
            _data.AccessSelections(null, null);
        }

        public void Release()
        {
            _data.ReleaseSelectionAccess();
        }

        public double Thickness => _data.Thickness;
    }
}
