using SolidWorks.Interop.sldworks;
using System;

namespace SW_API
{
    /// <summary>
    /// Typed wrapper over a native number box; values live only in the COM object.
    /// </summary>
    public class PropertyManagerPageNumberbox : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        /// <summary>
        /// Gets or sets the style
        /// </summary>
        /// <value>
        /// The style.
        /// </value>
        public int Style
        {
            get { return _pmpNumberBox.Style; }
            set { _pmpNumberBox.Style = value; }
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Value
        {
            get { return _pmpNumberBox.Value; }
            set { _pmpNumberBox.Value = value; }
        }

        /// <summary>
        /// Gets the pm page number box.
        /// </summary>
        /// <value>
        /// The pm page number box.
        /// </value>
        internal SolidWorks.Interop.sldworks.PropertyManagerPageNumberbox _pmpNumberBox { get { return ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageNumberbox; } }

        internal PropertyManagerPageNumberbox(SolidWorks.Interop.sldworks.PropertyManagerPageNumberbox pmpNumberBox) :
            base(pmpNumberBox as SolidWorks.Interop.sldworks.PropertyManagerPageControl)
        {
        }

        /// <summary>
        /// Sets the range.
        /// </summary>
        /// <param name="Units">The units.</param>
        /// <param name="Minimum">The minimum.</param>
        /// <param name="Maximum">The maximum.</param>
        /// <param name="Inclusive">if set to <c>true</c> [inclusive].</param>
        /// <param name="Increment">The increment.</param>
        /// <param name="FastIncr">The fast incr.</param>
        /// <param name="SlowIncr">The slow incr.</param>
        public void SetRange(Int32 Units, Double Minimum, Double Maximum, Boolean Inclusive, Double Increment, Double FastIncr, Double SlowIncr)
        {
            // Forwards to SetRange2; the argument order matches it exactly, so reordering
            // parameters here changes the native meaning silently.
            _pmpNumberBox.SetRange2(Units, Minimum, Maximum, Inclusive, Increment, FastIncr, SlowIncr);
        }

        /// <summary>
        /// Sets the slider parameters.
        /// </summary>
        /// <param name="PositionCount">The position count.</param>
        /// <param name="DivisionCount">The division count.</param>
        public void SetSliderParameters(Int32 PositionCount, Int32 DivisionCount)
        {
            // Forwarded unchanged; counts are not validated here.
            _pmpNumberBox.SetSliderParameters(PositionCount, DivisionCount);
        }

        /// <summary>
        /// Test if this control can have focus
        /// </summary>
        /// <returns></returns>
        public bool CanHaveFocus()
        {
            // Always reports focusable regardless of state.
            return true;
        }

        /// <summary>
        /// Test if this control can be shown
        /// </summary>
        /// <returns></returns>
        public bool IsVisible()
        {
            // Reflects the base Visible property, so hidden boxes are skipped by focus logic.
            return Visible;
        }
    }
}
