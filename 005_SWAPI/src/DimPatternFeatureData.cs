using System;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class DimPatternFeatureData
    {
        internal SolidWorks.Interop.sldworks.DimPatternFeatureData _data;

        /// <summary>
        /// Leaves the wrapped data null, so IsValid is false and every other member will throw
        /// until data is supplied.
        /// </summary>
        public DimPatternFeatureData() { }

        internal DimPatternFeatureData(SolidWorks.Interop.sldworks.DimPatternFeatureData data)
        {
            _data = data;
        }

        public int ControllingDimensionCount
        {
            get
            {
                return _data.GetControllingDimensionCount();
            }
        }

        public string GetControllingDimensionName(int controllingDimIndex)
        {
            return _data.GetControllingDimensionName(controllingDimIndex);
        }

        /// <summary>
        /// Gets whether the object data is valid
        /// </summary>
        /// <returns>true if valid, false if not</returns>
        public bool IsValid()
        {
            return _data != null;
        }

        /// <summary>
        /// Gets access to the internal data of external features in the selected dimension feature
        /// </summary>
        /// <returns>True if successful, false if not</returns>
        public bool AccessSelections(ModelDocument topDoc, Component comp)
        {
            // A null component is passed through as null; the document must not be null.
            return _data.AccessSelections(topDoc._modelDoc, comp?._component);
        }

        public void ReleaseSelectionAccess()
        {
            _data.ReleaseSelectionAccess();
        }

        /// <summary>
        /// Gets the dimension feature's instance name of index
        /// </summary>
        /// <param name="ix">Index of instances, starting at 0 and return by GetInstanceCount()</param>
        /// <returns></returns>
        public string GetName(int ix)
        {
            return _data.GetInstanceNameByIndex(ix);
        }

        /// <summary>
        /// ix is an instance index and cdix a controlling-dimension index; both are turned into
        /// names before the lookup.
        /// </summary>
        public string GetDimName(int ix, int cdix)
        {
            string insName = GetName(ix);
            string cdName = GetControllingDimensionName(cdix);
            return _data.GetInstanceDimensionName(insName, cdName);
        }

        /// <summary>
        /// Gets the total number of instances in the dimension feature
        /// </summary>
        /// <returns></returns>
        public int Count
        {
            get
            {
                return _data.GetInstanceCount();
            }
        }

        /// <summary>
        /// Add an instance into the pattern without dimension
        /// </summary>
        /// <param name="controllingdimension">Dim exists</param>
        /// <param name="value">new value to apply</param>
        /// <returns></returns>
        public bool AddInstance(string controllingdimension, double value)
        {
            // AddInstanceAt is called with -1, and the new instance is assumed to be the last one,
            // index Count - 1.
            bool flag = _data.AddInstanceAt(false, -1);
            int ix = Count - 1; //happens to be the last one
            // The value is set even when adding failed, so on failure it lands on the previous
            // last instance, and only the add result is returned.
            _data.SetInstanceDimensionValue(ix, controllingdimension, value);
            return flag;
        }

        /// <summary>
        /// Add a dimension to the instances of the dimension pattern feature
        /// </summary>
        /// <param name="controllingDimension"></param>
        /// <param name="modelDoc"></param>
        /// <returns></returns>
        public bool AddDimension(string controllingDimension, ModelDocument modelDoc)
        {
            //1. select the dimension on ModelDoc
            modelDoc.SelectDisplayDimension(controllingDimension, false);
            //2. Add new dimension to the instances of the dimension pattern feature
            return _data.AddDimension();
        }

        public bool DeleteDimension(string controllingDimension)
        {
            return _data.DeleteDimension(controllingDimension);
        }

        public void DeleteInstance(int ix)
        {
            // Failure is raised as an exception here, whereas DeleteDimension just returns false.
            if (!_data.DeleteInstanceAt(ix))
            {
                throw new Exception($"Failed to delete instance {ix} in dim pattern!");
            }
        }

        public void SaveToExcel(string path)
        {
            _data.ExportToExcel(path, true);
        }

        public void ReadFromExcel(string path)
        {
            _data.ImportFromExcel(path);
        }
    }
}
