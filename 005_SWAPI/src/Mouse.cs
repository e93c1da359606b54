/*
 * Wraps a SolidWorks mouse object so callers can send a mouse event at a model-space point.
 */
namespace SW_API
{
    public class Mouse
    {
        internal SolidWorks.Interop.sldworks.Mouse _mouse;
        public Mouse(SolidWorks.Interop.sldworks.Mouse view)
        {
            _mouse = view;
        }
        public enum MouseEvents
        {
            MouseMove = (int)SolidWorks.Interop.swconst.swMouseEventFlags_e.swMouseMove,
            LeftDown = (int)SolidWorks.Interop.swconst.swMouseEventFlags_e.swLeftDown,
            LeftUp = (int)SolidWorks.Interop.swconst.swMouseEventFlags_e.swLeftUp,
            DoubleClick = (int)SolidWorks.Interop.swconst.swMouseEventFlags_e.swDoubleClick,
            Click = (int)SolidWorks.Interop.swconst.swMouseEventFlags_e.swClick,
            SelectComponentsFilter = (int)SolidWorks.Interop.swconst.swMouseEventFlags_e.swMouseEventFlagsSelectComponentsFilter
        }
        /// <summary>
        /// Flags are combined by adding their integer values, so passing no flags sends 0. The
        /// point must have at least three elements, read as X, Y and Z; a shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public bool MoveXYZ (double[] point, params MouseEvents[] mouseEventFlags)
        {
            int temp = 0;
            foreach (MouseEvents mouseEvent in mouseEventFlags)
            {
                temp += (int)mouseEvent;
            }
            return _mouse.MoveXYZ(point[0], point[1], point[2], temp);
        }
    }
}
