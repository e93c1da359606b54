// Stands in for the CAD host's PropertyManager pages (SolidWorks.Interop.sldworks): no page is shown here.
namespace SolidWorks.Interop.sldworks
{
    public partial class PropertyManagerPageCombobox
    {
        /// <summary>
        /// Every item gives null here, whereas the host's combobox returns the text of the item at
        /// that index.
        /// </summary>
        public string this[short item] => null;
    }

    public partial class PropertyManagerPageListbox
    {
        public string this[short item] => null;
    }

    public partial class PropertyManagerPageSelectionbox
    {
        /// <summary>
        /// The filters are ignored, so nothing limits what the box accepts, unlike the host, which
        /// accepts only the listed entity types.
        /// </summary>
        public void SetSelectionFilters(object filters) { }
    }

    public partial class ImportDxfDwgData
    {
        /// <summary>The import method of a sheet.</summary>
        public int this[string sheet] { get => 0; set { } }
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class PropertyManagerPage2
    {
        public dynamic AddGroupBox(int iD, string caption, int options) => default;
        public PropertyManagerPageTab AddTab(int id, string caption, string bitmap, int options) => default;
        public void Close(bool okay) { }
        public bool EnableButton(int whichOne, bool enable) => default;
        public int GetFocus() => default;
        public bool SetFocus(int key) => default;
        public dynamic Show2(int options) => default;
    }
    public partial class PropertyManagerPageBitmap : PropertyManagerPageControl
    {
        public bool SetBitmapByName(string colorBitmap, string maskBitmap) => default;
        public bool SetStandardBitmap(int bitmap) => default;
    }
    public partial class PropertyManagerPageButton : PropertyManagerPageControl
    {
        public string Caption { get; set; }
    }
    public partial class PropertyManagerPageCheckbox : PropertyManagerPageControl
    {
        public bool Checked { get; set; }
    }
    public partial class PropertyManagerPageCombobox : PropertyManagerPageControl
    {
        public void AddItems(object texts) { }
        public void Clear() { }
        public short CurrentSelection { get; set; }
        public short DeleteItem(short item) => default;
    }
    public partial class PropertyManagerPageControl
    {
        public bool Enabled { get; set; }
        public short Left { get; set; }
        public short Top { get; set; }
        public bool Visible { get; set; }
        public short Width { get; set; }
    }
    public partial class PropertyManagerPageGroup
    {
        public dynamic AddControl2(int iD, short controlType, string caption, short leftAlign, int options, string tip) => default;
        public bool Checked { get; set; }
        public bool Expanded { get; set; }
    }
    public partial class PropertyManagerPageLabel : PropertyManagerPageControl
    {
        public string Caption { get; set; }
    }
    public partial class PropertyManagerPageListbox : PropertyManagerPageControl
    {
        public void AddItems(object texts) { }
        public short DeleteItem(short item) => default;
        public short[] GetSelectedItems() => default;
        public short Height { get; set; }
        public short InsertItem(short item, string text) => default;
        public int ItemCount { get; set; }
        public bool SetSelectedItem(short item, bool selected) => default;
        public int Style { get; set; }
    }
    public partial class PropertyManagerPageNumberbox : PropertyManagerPageControl
    {
        public void SetRange2(int units, double minimum, double maximum, bool inclusive, double increment, double fastIncr, double slowIncr) { }
        public void SetSliderParameters(int positionCount, int divisionCount) { }
        public int Style { get; set; }
        public double Value { get; set; }
    }
    public partial class PropertyManagerPageSelectionbox : PropertyManagerPageControl
    {
        public bool AllowMultipleSelectOfSameEntity { get; set; }
        public short Height { get; set; }
        public int ItemCount { get; set; }
        public void SetSelectionFocus() { }
        public bool SingleEntityOnly { get; set; }
        public int Style { get; set; }
    }
    public partial class PropertyManagerPageTab
    {
    }
    public partial class PropertyManagerPageTextbox : PropertyManagerPageControl
    {
        public string Text { get; set; }
    }
}
