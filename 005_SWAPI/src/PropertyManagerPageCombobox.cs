/*
 * Wraps a SolidWorks PropertyManagerPage combo box. Item list edits, item text lookup and the
 * current selection all pass straight to the COM control, and the box is a focus stop when
 * visible.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class PropertyManagerPageCombobox : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        public short CurrentSelection
        {
            get => _pmpCombobox.CurrentSelection;
            set => _pmpCombobox.CurrentSelection = value;
        }
        internal SolidWorks.Interop.sldworks.PropertyManagerPageCombobox _pmpCombobox => ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageCombobox;
        /// <summary>
        /// Reads the text through the COM combo box's indexer, using the same short index that
        /// CurrentSelection and DeleteItem use.
        /// </summary>
        public string GetItemText(short index)
        {
            return _pmpCombobox[index];
        }

        internal PropertyManagerPageCombobox(SolidWorks.Interop.sldworks.PropertyManagerPageCombobox pmpCombobox) : base((object)pmpCombobox as SolidWorks.Interop.sldworks.PropertyManagerPageControl) { }
        /// <summary>
        /// The Texts argument is handed on unchanged as an object, with no conversion done here.
        /// </summary>
        public void AddItems(object Texts)
        {
            _pmpCombobox.AddItems(Texts);
        }
        public short DeleteItem(short item)
        {
            return _pmpCombobox.DeleteItem(item);
        }
        public void Clear()
        {
            _pmpCombobox.Clear();
        }
        public bool CanHaveFocus() { return true; }
        public bool IsVisible() { return Visible; }
    }
}
