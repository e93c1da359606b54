/*
 * Wraps a SolidWorks PropertyManagerPage button, exposes its caption, and reports the button as
 * focusable whenever it is visible.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class PropertyManagerPageButton : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        public string Caption
        {
            get => _pmpButton.Caption;
            set => _pmpButton.Caption = value;
        }
        internal SolidWorks.Interop.sldworks.PropertyManagerPageButton _pmpButton => ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageButton;

        internal PropertyManagerPageButton(SolidWorks.Interop.sldworks.PropertyManagerPageButton pmpButton) : base((object)pmpButton as SolidWorks.Interop.sldworks.PropertyManagerPageControl) { }
        /// <summary>
        /// Together with IsVisible, this decides whether page focus traversal may land on the
        /// button.
        /// </summary>
        public bool CanHaveFocus() { return true; }
        public bool IsVisible() { return Visible; }
    }
}
