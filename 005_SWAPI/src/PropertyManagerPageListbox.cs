using SolidWorks.Interop.sldworks;
using System;

namespace SW_API
{
    /// <summary>
    /// Typed wrapper over a native list box control; every member reads or writes the COM object
    /// held by the base class, so no state is cached here.
    /// </summary>
    public class PropertyManagerPageListbox : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        /// <summary>
        /// Gets or sets the style
        /// </summary>
        /// <value>
        /// The style.
        /// </value>
        public int Style
        {
            get { return _pmpListbox.Style; }
            set { _pmpListbox.Style = value; }
        }

        /// <summary>
        /// Gets or sets the height
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public Int16 Height
        {
            get { return _pmpListbox.Height; }
            set { _pmpListbox.Height = value; }
        }

        /// <summary>
        /// Gets the item count
        /// </summary>
        /// <value>
        /// The item count.
        /// </value>
        public Int32 ItemCount
        {
            get { return _pmpListbox.ItemCount; }
        }

        /// <summary>
        /// Gets the item text.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public String GetItemText(Int16 index)
        {
            // Index is the native zero-based item position; an index outside the item count is
            // handled by the native control, not checked here.
            return _pmpListbox[index];
        }

        /// <summary>
        /// Gets the pm page listbox.
        /// </summary>
        /// <value>
        /// The pm page listbox.
        /// </value>
        internal SolidWorks.Interop.sldworks.PropertyManagerPageListbox _pmpListbox { get { return ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageListbox; } }

        /// <summary>
        /// The native list box is passed to the base as a generic control, and _pmpListbox casts it
        /// back on each access; passing another control type makes _pmpListbox null.
        /// </summary>
        internal PropertyManagerPageListbox(SolidWorks.Interop.sldworks.PropertyManagerPageListbox pmpListbox) :
            base(pmpListbox as SolidWorks.Interop.sldworks.PropertyManagerPageControl)
        {
        }

        /// <summary>
        /// Adds the items.
        /// </summary>
        /// <param name="Texts">The texts.</param>
        public void AddItems(Object Texts)
        {
            // Texts is passed through untouched, so it must already be in the form the native
            // AddItems accepts.
            _pmpListbox.AddItems(Texts);
        }

        /// <summary>
        /// Sets the selected item.
        /// </summary>
        /// <param name="Item">The item.</param>
        /// <param name="Selected">if set to <c>true</c> [selected].</param>
        /// <returns></returns>
        public Boolean SetSelectedItem(Int16 Item, Boolean Selected)
        {
            return _pmpListbox.SetSelectedItem(Item, Selected);
        }

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        /// <returns></returns>
        public Int16[] GetSelectedItems()
        {
            return _pmpListbox.GetSelectedItems();
        }

        /// <summary>
        /// Deletes the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public Int16 DeleteItem(Int16 item)
        {
            // Item positions after the deleted one shift down, so indices held from
            // GetSelectedItems become stale.
            return _pmpListbox.DeleteItem(item);
        }

        /// <summary>
        /// Inserts the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="Text">The text.</param>
        /// <returns></returns>
        public Int16 InsertItem(Int16 item, String Text)
        {
            // Inserting shifts later items up by one, which also invalidates stored indices.
            return _pmpListbox.InsertItem(item, Text);
        }

        /// <summary>
        /// Test if this control can have focus
        /// </summary>
        /// <returns></returns>
        public bool CanHaveFocus()
        {
            // Always reports focusable, whatever the current visibility or enabled state.
            return true;
        }

        /// <summary>
        /// Test if this control can be shown
        /// </summary>
        /// <returns></returns>
        public bool IsVisible()
        {
            return Visible;
        }
    }
}
