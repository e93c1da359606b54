/*
 * Wraps a PropertyManager page label so its caption can be read and set through the COM object.
 * Through IPropertyManagerPageControl it reports that a label can never take focus, and it is
 * visible exactly when the base Visible property is true.
 */
using SolidWorks.Interop.sldworks;
using _PropertyManagerPageLabel = SolidWorks.Interop.sldworks.PropertyManagerPageLabel;
using _PropertyManagerPageControl = SolidWorks.Interop.sldworks.PropertyManagerPageControl;

namespace SW_API
{
    public class PropertyManagerPageLabel : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        public string Caption
        {
            get
            {
                return _pmpLabel.Caption;
            }
            set
            {
                _pmpLabel.Caption = value;
            }
        }

        /// <summary>
        /// Cast with as, so this is null when the wrapped COM object is not a label.
        /// </summary>
        internal _PropertyManagerPageLabel _pmpLabel
        {
            get
            {
                return this.ComObject as _PropertyManagerPageLabel;
            }
        }

        internal PropertyManagerPageLabel(_PropertyManagerPageLabel pmpLabel) : base(pmpLabel as _PropertyManagerPageControl)
        {
        }

        public bool CanHaveFocus()
        {
            return false;
        }

        public bool IsVisible()
        {
            return Visible;
        }
    }
}
