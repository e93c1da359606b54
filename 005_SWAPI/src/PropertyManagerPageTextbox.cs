using SolidWorks.Interop.sldworks;

namespace SW_API
{
    /// <summary>
    /// Typed wrapper over a native text box; despite its name, _pmpNumberBox casts to the text box
    /// interface.
    /// </summary>
    public class PropertyManagerPageTextbox : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            // Read and written live on the native control, with nothing cached.
            get { return _pmpNumberBox.Text; }
            set { _pmpNumberBox.Text = value; }
        }

        /// <summary>
        /// Gets the pm page text box.
        /// </summary>
        /// <value>
        /// The pm page text box.
        /// </value>
        internal SolidWorks.Interop.sldworks.PropertyManagerPageTextbox _pmpNumberBox { get { return ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageTextbox; } }

        internal PropertyManagerPageTextbox(SolidWorks.Interop.sldworks.PropertyManagerPageTextbox pmpNumberBox) :
            base(pmpNumberBox as SolidWorks.Interop.sldworks.PropertyManagerPageControl)
        {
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
