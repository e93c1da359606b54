using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class DragOperator
    {
        public SolidWorks.Interop.sldworks.DragOperator _dragOp;
        internal DragOperator(SolidWorks.Interop.sldworks.DragOperator dragOp)
        {
            _dragOp = dragOp;
        }

        public bool GraphicRedrawEnabled
        {
            get
            {
                return _dragOp.GraphicsRedrawEnabled;
            }
            set
            {
                _dragOp.GraphicsRedrawEnabled = value;
            }
        }

        /// <summary>
        /// Adds the component and enables redraw and collision detection before BeginDrag; the
        /// optional drag point is also set before BeginDrag.
        /// </summary>
        public bool BeginDrag(Component comp, SystemEx.Vector3 point = null)
        {
            _dragOp.AddComponent(comp._component, true);
            _dragOp.GraphicsRedrawEnabled = true;
            _dragOp.CollisionDetectionEnabled = true;     //This is a settig that can be set to false to avoid checking for interconnectivity and collision.
            //the TransformComponent method does not support reconnecting the assembly while the drag is performed.
            _dragOp.DragMode = 3;

            if (point != null)
            {
                SetDragPoint(point);
            }
            return _dragOp.BeginDrag();
        }

        /// <summary>
        /// Set the drag point to a point in global space
        /// </summary>
        /// <param name="point"></param>
        public void SetDragPoint(SystemEx.Vector3 point)
        {
            // The point is in global coordinates, passed as a three-element array.
            _dragOp.SetDragPoint(point.ToArr3());
        }

        public bool Drag(MathTransform transformDelta)
        {
            // transformDelta is the change to apply for this step.
            return _dragOp.DragAsUI(transformDelta._mathTransform);
        }

        public bool EndDrag()
        {
            return _dragOp.EndDrag();
        }
    }
}
