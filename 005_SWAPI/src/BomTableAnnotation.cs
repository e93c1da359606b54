namespace SW_API
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Bom table
    /// </summary>
    public class BomTableAnnotation : TableAnnotation
    {
        /// <summary>
        /// Native BOM table annotation.
        /// </summary>
        internal SolidWorks.Interop.sldworks.BomTableAnnotation _bomTableAnnotation;

        /// <summary>
        /// The same native object is held as a table annotation so table calls need no cast each
        /// time.
        /// </summary>
        internal SolidWorks.Interop.sldworks.TableAnnotation _tableAnnotation;

        /// <summary>
        /// Initializes the BOM table annotation.
        /// </summary>
        /// <param name="bomTableAnnotation">Native BOM table annotation</param>
        internal BomTableAnnotation(
            SolidWorks.Interop.sldworks.BomTableAnnotation bomTableAnnotation) : base(bomTableAnnotation as SolidWorks.Interop.sldworks.TableAnnotation)
        {
            _bomTableAnnotation = bomTableAnnotation;
            _tableAnnotation = (bomTableAnnotation as SolidWorks.Interop.sldworks.TableAnnotation);
        }

        /// <summary>
        /// BOM feature of this table.
        /// </summary>
        internal SolidWorks.Interop.sldworks.BomFeature BomFeature
        {
            // Each access reads the feature from the native table, so Configuration and
            // FollowAssemblyOrder act on the live BOM feature.
            get { return _bomTableAnnotation.BomFeature; }
        }

        /// <summary>
        /// Configuration name of the BOM table.
        /// </summary>
        public string Configuration
        {
            get { return BomFeature.Configuration; }
            set { BomFeature.Configuration = value; }
        }

        /// <summary>
        /// Is the parts shown in assembly order or sorted by part number?
        /// </summary>
        public bool FollowAssemblyOrder
        {
            get { return BomFeature.FollowAssemblyOrder2; }
            set { BomFeature.FollowAssemblyOrder2 = value; }
        }

        /// <summary>
        /// Dissolves indexed row in the bill of materials.
        /// </summary>
        /// <param name="rowIx">Row index</param>
        /// <returns><see langword="true"/> on success, otherwise <see langword="false"/></returns>
        public bool Dissolve(int rowIx)
        {
            return _bomTableAnnotation.Dissolve(rowIx);
        }

        /// <summary>
        /// Collapses an item in the bill of materials.
        /// </summary>
        /// <param name="rowIx">Row index</param>
        public void CollapseRow(int rowIx)
        {
            // Shorthand for Collapse with the ROWS object type.
            _bomTableAnnotation.Collapse((int)BOMTableObjectType.RowIndex, rowIx);
        }

        /// <summary>
        /// Collapses an item in the bill of materials.
        /// </summary>
        /// <param name="tableObjectType">Type of BOM table object to collapse</param>
        /// <param name="ix">Index of the object to collapse</param>
        /// <remarks>Use this method to collapse a nested BOM or all BOMs at a specific level in the bill of materials.</remarks>
        public void Collapse(BOMTableObjectType tableObjectType, int ix)
        {
            _bomTableAnnotation.Collapse((int)tableObjectType, ix);
        }

        /// <summary>
        /// Gets the number of model names associated with the indexed row in the bill of materials.
        /// </summary>
        /// <param name="rowIx">Row index</param>
        /// <returns>Number of model names associated with the indexed row</returns>
        public int GetModelPathNamesCount(int rowIx)
        {
            return _bomTableAnnotation.GetModelPathNamesCount(rowIx);
        }

        /// <summary>
        /// Gets the number of referenced components for given BOM table row.
        /// </summary>
        /// <param name="rowIx">Index of BOM table row</param>
        /// <param name="configuration">Configuration name to use to resolve <see langword="if-then-else">if-then-else</see> transformations</param>
        /// <returns>Returns greater than or equal to 1, number of models for the referenced component, if there is only 1 model then the referenced component is not expanded</returns>
        public int GetComponentsCount(int rowIx, string configuration)
        {
            // Item number and part number outputs are discarded here.
            return _bomTableAnnotation.GetComponentsCount2(rowIx, configuration, out _, out _);
        }

        /// <summary>
        /// Gets the number of referenced components for given BOM table row, also returns provided item number and part number.
        /// </summary>
        /// <param name="rowIx">Index of BOM table row</param>
        /// <param name="configuration">Configuration name to use to resolve <see langword="if-then-else">if-then-else</see> transformations</param>
        /// <param name="itemNumber">Item number used inside the BOM table</param>
        /// <param name="partNumber">Part number used inside the BOM table</param>
        /// <returns>Returns greater than or equal to 1, number of models for the referenced component, if there is only 1 model then the referenced component is not expanded</returns>
        public int GetComponentsCount(int rowIx, string configuration, out string itemNumber, out string partNumber)
        {
            return _bomTableAnnotation.GetComponentsCount2(rowIx, configuration, out itemNumber, out partNumber);
        }

        /// <summary>
        /// Gets the model path names of the indexed row in the bill of materials.
        /// </summary>
        /// <param name="rowIx">Row index</param>
        /// <returns>List of model path names</returns>
        public List<string> GetModelPathNames(int rowIx)
        {
            return GetModelPathNames(rowIx, out _, out _);
        }

        /// <summary>
        /// Gets the model path names of the indexed row in the bill of materials, also returns item number and part number.
        /// </summary>
        /// <param name="rowIx">Row index</param>
        /// <param name="itemNumber">Item number used inside the BOM table</param>
        /// <param name="partNumber">Part number used inside the BOM table</param>
        /// <returns>List of model path names</returns>
        public List<string> GetModelPathNames(int rowIx, out string itemNumber, out string partNumber)
        {
            List<string> result = new();
            // The native call returns a variant array, or null when the row has no models; null
            // yields an empty list.
            dynamic? data = _bomTableAnnotation.GetModelPathNames(rowIx, out itemNumber, out partNumber);
            if (data == null) 
                return result;
            // Each element is added as returned; elements are expected to be strings.
            foreach(var item in data as IEnumerable<dynamic>)
                result.Add(item);
            return result;
        }
    }
}
