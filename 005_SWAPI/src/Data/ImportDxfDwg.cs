/*
 * Presents DXF/DWG import settings as properties, each reading or writing the interop data for the
 * sheet named by ActiveSheetName.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API.Data
{
    public class ImportDxfDwg
    {
        internal ImportDxfDwgData _data;

        /// <summary>
        /// Changing this sends every later property access and SetPosition call to another sheet.
        /// </summary>
        public string ActiveSheetName = "";

        internal ImportDxfDwg(ImportDxfDwgData data, string activeSheetName = "")
        {
            _data = data;
            ActiveSheetName = activeSheetName;
        }

        public bool AddSketchConstraints { get => _data.get_AddSketchConstraints(ActiveSheetName); set => _data.set_AddSketchConstraints(ActiveSheetName, value); }

        public LengthUnit LengthUnit { get => (LengthUnit)_data.get_LengthUnit(ActiveSheetName); set => _data.set_LengthUnit(ActiveSheetName, (int)value); }

        /// <summary>
        /// The interop indexer, keyed by sheet name, holds the import method as an int; the enum
        /// casts are not range-checked.
        /// </summary>
        public ImportDxfDwgImportMethod ImportMethod { get => (ImportDxfDwgImportMethod)_data[ActiveSheetName]; set => _data[ActiveSheetName] = (int)value; } 

        public bool SetPosition(double x, double y, int positioning = 1)
        {
            // Arguments are reordered for the interop call: sheet name, positioning, then x and y.
            return _data.SetPosition(ActiveSheetName, positioning, x, y);
        }

    }

}
