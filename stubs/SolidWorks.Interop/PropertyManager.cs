// Stands in for the CAD host's PropertyManager pages (SolidWorks.Interop.sldworks): no page is shown here.
namespace SolidWorks.Interop.sldworks
{
    public partial class PropertyManagerPageCombobox
    {
        public string this[short item] => null;
    }

    public partial class PropertyManagerPageListbox
    {
        public string this[short item] => null;
    }

    public partial class PropertyManagerPageSelectionbox
    {
        public void SetSelectionFilters(object filters) { }
    }

    public partial class ImportDxfDwgData
    {
        /// <summary>The import method of a sheet.</summary>
        public int this[string sheet] { get => 0; set { } }
    }
}
