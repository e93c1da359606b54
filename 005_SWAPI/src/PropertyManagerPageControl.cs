/*
 * Base wrapper for PropertyManagerPage controls, exposing the enabled, position, width and
 * visibility properties that each derived control shares.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class PropertyManagerPageControl : SWComObject
    {
        public bool Enabled { get => _pmpControl.Enabled; set => _pmpControl.Enabled = value; }
        public short Left { get => _pmpControl.Left; set => _pmpControl.Left = value; }
        public short Top { get => _pmpControl.Top; set => _pmpControl.Top = value; }
        public bool Visible { get => _pmpControl.Visible; set => _pmpControl.Visible = value; }
        public short Width { get => _pmpControl.Width; set => _pmpControl.Width = value; }
        /// <summary>
        /// Every property reads and writes through this cast, so each access reaches the live COM
        /// control. It is null when the wrapped object is not a control.
        /// </summary>
        internal SolidWorks.Interop.sldworks.PropertyManagerPageControl _pmpControl => ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageControl;

        /// <summary>
        /// The wrapped control is registered with SWComObject in RM_RELEASE mode.
        /// </summary>
        internal PropertyManagerPageControl(SolidWorks.Interop.sldworks.PropertyManagerPageControl pmpControl) : base(pmpControl, SWComObject.ReleaseMode.RM_RELEASE) { }
    }
}
