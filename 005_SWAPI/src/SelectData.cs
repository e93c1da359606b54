/*
 * Wraps a SolidWorks selection-data COM object. Its mark and X, Y, Z coordinates read and write
 * the underlying object directly on each access. Instances are created only inside this assembly,
 * because the constructor is internal.
 */
namespace SW_API
{
    public class SelectData : SWComObject
    {
        /// <summary>
        /// The `as` cast yields null for a non-SelectData object, so the properties then throw.
        /// </summary>
        internal SolidWorks.Interop.sldworks.SelectData _selectData { get { return (ComObject as SolidWorks.Interop.sldworks.SelectData); } }

        internal SelectData(SolidWorks.Interop.sldworks.SelectData selectData) : base(selectData) { }

        public int Mark { get { return _selectData.Mark; } set { _selectData.Mark = value; } }
        public double X { get { return _selectData.X; } set { _selectData.X = value; } }
        public double Y { get { return _selectData.Y; } set { _selectData.Y = value; } }
        public double Z { get { return _selectData.Z; } set { _selectData.Z = value; } }

    }
}
