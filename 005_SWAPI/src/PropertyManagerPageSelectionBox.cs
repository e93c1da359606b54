using SolidWorks.Interop.sldworks;
using System;

namespace SW_API
{
    /// <summary>
    /// Typed wrapper over a native selection box; it adds filtering and selection focus on top of
    /// the shared control base.
    /// </summary>
    public class PropertyManagerPageSelectionBox : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        /// <summary>
        /// Gets the pm page selectbox.
        /// </summary>
        /// <value>
        /// The pm page selectbox.
        /// </value>
        internal SolidWorks.Interop.sldworks.PropertyManagerPageSelectionbox _pmpSelectbox { get { return ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageSelectionbox; } }

        /// <summary>
        /// The constructor argument is a selection box despite its name, cast to the generic
        /// control for the base.
        /// </summary>
        internal PropertyManagerPageSelectionBox(SolidWorks.Interop.sldworks.PropertyManagerPageSelectionbox pmpLabel) :
            base(pmpLabel as SolidWorks.Interop.sldworks.PropertyManagerPageControl)
        {
        }

        /// <summary>
        /// Gets or sets the style
        /// </summary>
        /// <value>
        /// The style.
        /// </value>
        public Int32 Style
        {
            get { return _pmpSelectbox.Style; }
            set { _pmpSelectbox.Style = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [single entity only].
        /// </summary>
        /// <value>
        /// <c>true</c> if [single entity only]; otherwise, <c>false</c>.
        /// </value>
        public Boolean SingleEntityOnly
        {
            get { return _pmpSelectbox.SingleEntityOnly; }
            set { _pmpSelectbox.SingleEntityOnly = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow multiple select of same entity].
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow multiple select of same entity]; otherwise, <c>false</c>.
        /// </value>
        public Boolean AllowMultipleSelectOfSameEntity
        {
            get { return _pmpSelectbox.AllowMultipleSelectOfSameEntity; }
            set { _pmpSelectbox.AllowMultipleSelectOfSameEntity = value; }
        }

        /// <summary>
        /// Gets or sets the height
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public Int16 Height
        {
            get { return _pmpSelectbox.Height; }
            set { _pmpSelectbox.Height = value; }
        }

        /// <summary>
        /// Gets the item count
        /// </summary>
        /// <value>
        /// The item count.
        /// </value>
        public Int32 ItemCount
        {
            // Count of entities currently listed in the box, read live from the native control.
            get { return _pmpSelectbox.ItemCount; }
        }

        /// <summary>
        /// Sets the selectionBox to selection focus.
        /// </summary>
        public void SetSelectionFocus()
        {
            // Makes this box receive the next picks in the model; only one box holds selection
            // focus at a time.
            _pmpSelectbox.SetSelectionFocus();
        }

        /// <summary>
        /// Sets the selection filters.
        /// </summary>
        /// <param name="selectTypes">The select types.</param>
        public void SetSelectionFilters(SelectType[] selectTypes)
        {
            // The array is handed over as is; a null or empty array goes straight to the native
            // call.
            _pmpSelectbox.SetSelectionFilters(selectTypes);
        }

        /// <summary>
        /// Test if this control can have focus
        /// </summary>
        /// <returns></returns>
        public bool CanHaveFocus()
        {
            // Always reports focusable.
            return true;
        }

        /// <summary>
        /// Test if this control can be shown
        /// </summary>
        /// <returns></returns>
        public bool IsVisible()
        {
            // Mirrors the base Visible property.
            return Visible;
        }
    }
}
