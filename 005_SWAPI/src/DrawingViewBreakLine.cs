/*
 * Wraps a SolidWorks break line together with the numeric info array handed in beside it and the
 * owning DrawingView. The style comes from that array, while the orientation and both positions
 * are read from the live break line on each access; nothing is computed or cached.
 */
namespace SW_API
{
    public class DrawingViewBreakLine
    {
        internal SolidWorks.Interop.sldworks.BreakLine _breakLine;

        internal double[] _breakLineInfo;

        internal DrawingView _view;

        public BreakLineStyle BreakLineStyle
        {
            // Element 0 is truncated to an int before the enum cast, so a stored 1.0 becomes style
            // value 1.
            get { return (BreakLineStyle)(int)_breakLineInfo[0]; }
        }

        public BreakLineOrientation BreakLineOrientation
        {
            get { return (BreakLineOrientation)_breakLine.Orientation; }
        }

        public double Position1
        {
            // Index 0 selects the first position and index 1 the second.
            get { return _breakLine.GetPosition(0); }
        }

        public double Position2
        {
            get { return _breakLine.GetPosition(1); }
        }

        public DrawingViewBreakLine(SolidWorks.Interop.sldworks.BreakLine breakLine, double[] breakLineInfo, DrawingView view)
        {
            _breakLine = breakLine;
            _breakLineInfo = breakLineInfo;
            _view = view;
        }
    }
}
