/*
 * Wraps a SolidWorks PropertyManagerPage check box and forwards its checked state to the COM
 * control.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class PropertyManagerPageCheckbox : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        /// <summary>
        /// Every get and set goes straight to the COM control, so the value is never cached here.
        /// </summary>
        public bool Checked
        {
            get { return _pmpCheckbox.Checked; }
            set { _pmpCheckbox.Checked = value; }
        }
        internal SolidWorks.Interop.sldworks.PropertyManagerPageCheckbox _pmpCheckbox => ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageCheckbox;

        internal PropertyManagerPageCheckbox(SolidWorks.Interop.sldworks.PropertyManagerPageCheckbox pmpCheckbox) : base((object)pmpCheckbox as SolidWorks.Interop.sldworks.PropertyManagerPageControl) { }
        /// <summary>
        /// A visible check box counts as a focus stop during next and previous traversal.
        /// </summary>
        public bool CanHaveFocus() { return true; }
        public bool IsVisible() { return Visible; }
    }
}
