/*
 * Wraps a SolidWorks model view as a disposable COM object. Display, frame, perspective and
 * navigation members pass straight through to the interop view, converting between its int codes
 * and the local enums. The constructor caches a Camera wrapper and subscribes to the view's
 * DestroyNotify2 event. It keeps the returned handler so Dispose can remove it before the base
 * class releases the view. The Camera property keeps that cache in step with the live camera by
 * comparing COM identity through SldWorks.IsSame. The other unregister methods detach handlers
 * that callers pass back as plain objects.
 */
using System;
using System.Runtime.InteropServices;
using SystemEx;

namespace SW_API
{
    public partial class ModelView : SWComObject
    {

        /// <summary>
        /// Re-cast from the base ComObject on every access, so it yields null whenever that object
        /// is null or is not a model view; Dispose uses this as its early-return guard.
        /// </summary>
        internal SolidWorks.Interop.sldworks.ModelView _view => ComObject as SolidWorks.Interop.sldworks.ModelView;
        /// <summary>
        /// Used for IsSame identity comparisons and to build child wrappers such as Camera,
        /// MathTransform and further ModelViews; Dispose sets it to null.
        /// </summary>
        internal SldWorks _swInstance;
        /// <summary>
        /// Cached wrapper of the view's camera, or null when the view has none; the Camera getter
        /// and setter rebuild it whenever the live camera is a different COM object.
        /// </summary>
        internal Camera _camera;

        /// <summary>
        /// Wraps the camera only when the view reports one. It then subscribes OnViewDestroyNotify
        /// through registerDestroyNotify2EventHandler and keeps the result, so Dispose can
        /// unsubscribe that same delegate.
        /// </summary>
        public ModelView(SolidWorks.Interop.sldworks.ModelView view, SldWorks swInstance) : base(view, ReleaseMode.RM_RELEASE)
        {
            _swInstance = swInstance;
            SolidWorks.Interop.sldworks.Camera ic = view.Camera;
            if (ic != null)
            {
                _camera = new Camera(ic, swInstance);
            }
            DestroyNotify2EventHandler = registerDestroyNotify2EventHandler(new Func<int, int>(OnViewDestroyNotify));
        }

        /// <summary>
        /// Each member holds the interop swconst value, so HLRQuality converts in both directions
        /// with plain int casts.
        /// </summary>
        public enum HlrQuality
        {
            PreciseHlr = (int)SolidWorks.Interop.swconst.swHlrQuality_e.swPreciseHlr,
            FastHlr = (int)SolidWorks.Interop.swconst.swHlrQuality_e.swFastHlr
        }

        /// <summary>
        /// Members carry the interop swWindowState_e values unchanged.
        /// </summary>
        public enum WindowState
        {
            swWindowNormal = (int)SolidWorks.Interop.swconst.swWindowState_e.swWindowNormal,
            swWindowMinimized = (int)SolidWorks.Interop.swconst.swWindowState_e.swWindowMinimized,
            swWindowMaximized = (int)SolidWorks.Interop.swconst.swWindowState_e.swWindowMaximized
        }

        /// <summary>
        /// Members carry the interop swViewDisplayMode_e values, so DisplayMode converts with plain
        /// int casts and any value the view reports is cast without a range check.
        /// </summary>
        public enum ViewDisplayMode
        {
            ViewDisplayMode_Wireframe = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_Wireframe,
            ViewDisplayMode_HiddenLinesRemoved = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_HiddenLinesRemoved,
            ViewDisplayMode_HiddenLinesGrayed = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_HiddenLinesGrayed,
            ViewDisplayMode_Shaded = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_Shaded,
            ViewDisplayMode_ShadedWithEdges = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_ShadedWithEdges,
            ViewDisplayMode_ShadedCurvatureOn = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_ShadedCurvatureOn,
            ViewDisplayMode_ShadedCurvatureOFF = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_ShadedCurvatureOFF,
            ViewDisplayMode_StripesOn = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_StripesOn,
            ViewDisplayMode_StripesOff = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_StripesOff,
            ViewDisplayMode_PerspectiveOn = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_PerspectiveOn,
            ViewDisplayMode_PerspectiveOff = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_PerspectiveOff,
            ViewDisplayMode_Faceted = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_Faceted,
            ViewDisplayMode_IntegratedPreview = (int)SolidWorks.Interop.swconst.swViewDisplayMode_e.swViewDisplayMode_IntegratedPreview
        }

        /// <summary>
        /// Callers set ViewDestroyCallback to be told that this view is being destroyed;
        /// OnViewDestroyNotify invokes it with this wrapper as the argument.
        /// </summary>
        public delegate void ViewDestroyDelegate(ModelView viewAboutToBeDeleted);
        public ViewDestroyDelegate ViewDestroyCallback;

        /// <summary>
        /// GraphicsRedraw switches this on for the redraw and then restores the caller's value.
        /// </summary>
        public bool EnableGraphicsUpdate
        {
            get
            {
                return _view.EnableGraphicsUpdate;
            }
            set
            {
                _view.EnableGraphicsUpdate = value;
            }
        }


        public ModelView.HlrQuality HLRQuality
        {
            get
            {
                return((ModelView.HlrQuality)_view.HlrQuality);
            }
            set
            {
                _view.HlrQuality = (int)value;
            }
        }
        public bool SuppressWaitCursorDuringRedraw
        {
            get
            {
                return _view.SuppressWaitCursorDuringRedraw;
            }
            set
            {
                _view.SuppressWaitCursorDuringRedraw = value;
            }
        }
        public Camera Camera
        {
            // While the view's camera is the same COM object as the cached one, every read returns
            // the same wrapper instance. In that case the extra runtime-callable reference just
            // fetched is released at once. When they differ, the old wrapper is disposed and the
            // new camera is wrapped. When the view has no camera, the cache is disposed and null
            // is returned.
            get
            {
                SolidWorks.Interop.sldworks.Camera ic = _view.Camera;
                if (ic == null)
                {
                    if (_camera != null) _camera.Dispose();
                    _camera = null;
                    return null;
                }
                else
                {
                    if (_swInstance.IsSame(ic, _camera?._camera))
                    {
                        if (Marshal.IsComObject(ic)) Marshal.ReleaseComObject(ic);
                        return _camera;
                    }
                    else
                    {
                        if (_camera != null) _camera.Dispose();
                        _camera = new Camera(ic,_swInstance);
                        return _camera;
                    }
                }
            }
            set
            {
                // Null clears both the cached wrapper and the view's camera.
                if(value == null)
                {
                    _camera = null;
                    _view.Camera = null;
                    return;
                }
                // Assigning the camera the view already holds is skipped, so the cached wrapper
                // stays the same instance.
                if (!_swInstance.IsSame(_view.Camera, value._camera))
                {
                    _view.Camera = value._camera;
                    // The cache wraps its own reference fetched from the view, so the cache and
                    // value can be released independently.
                    _camera = new Camera(_view.Camera, _swInstance);
                }
            }
        }
        /// <summary>
        /// Each read builds a new MathTransform from the view's transform, so two reads return
        /// distinct wrappers; Orientation and Translation below behave the same way.
        /// </summary>
        public MathTransform Transform
        {
            get
            {
                return new MathTransform(_view.Transform,_swInstance);
            }
        }
        public MathTransform Orientation 
        {
            get
            {
                return new MathTransform(_view.Orientation3, _swInstance);
            }
        }
        public MathVector Translation
        {
            get
            {
                return new MathVector(_view.Translation3);
            }
        }
        public Vector3 EyePoint
        {
            get
            {
                // A null result from GetEyePoint yields the origin; otherwise the first three
                // elements are read as X, Y and Z.
                double[] point = _view.GetEyePoint() as double[];
                if (point == null) { return new Vector3(0,0,0); }
                return new Vector3(point[0], point[1], point[2]);
            }
            set
            {
                _view.SetEyePoint(value.ToArr3()); 
            }
        }
        public double ViewPlaneDistance
        {
            get
            {
                return (_view.GetViewPlaneDistance());
            }
        }
        public double IsoPlaneDistance
        {
            get
            {
                return (_view.GetIsoPlaneDistance());
            }
        }
        public int FrameWidth
        {
            get
            {
                return _view.FrameWidth;
            }
            set
            {
                _view.FrameWidth = value;
            }
        }
        public int FrameHeight
        {
            get
            {
                return _view.FrameHeight;
            }
            set
            {
                _view.FrameHeight = value;
            }
        }

        public int FrameLeft
        {
            get
            {
                return (_view.FrameLeft);
            }
            set
            {
                _view.FrameLeft = value;
            }
        }

        public int FrameTop
        {
            get
            {
                return (_view.FrameTop);
            }
            set
            {
                _view.FrameTop = value;
            }
        }
        public int FrameState
        {
            get
            {
                return _view.FrameState;
            }
            set
            {
                _view.FrameState = value;
            }
        }
        public ModelView.ViewDisplayMode DisplayMode
        {
            get
            {
                return (ModelView.ViewDisplayMode)(_view.DisplayMode);
            }
            set
            {
                _view.DisplayMode = (int)value;
            }
        }
        public double Scale
        {
            get
            {
                return _view.Scale2;
            }
            set
            {
                _view.Scale2 = value;
            }
        }
        public bool HasPerspective
        {
            get
            {
                return (_view.HasPerspective());
            }
        }
        public void AddPerspective()
        {
            _view.AddPerspective();
        }

        public void RemovePerspective()
        {
            _view.RemovePerspective();
        }

        public void DrawHighlightedItems()
        {
            _view.DrawHighlightedItems();
        }
        /// <summary>
        /// Returns null at the end of the chain. Otherwise it returns a new ModelView, whose
        /// constructor subscribes its own destroy handler, so each call yields a separate wrapper
        /// with its own subscription.
        /// </summary>
        public ModelView GetNext()
        {
            dynamic next = _view.GetNext();
            if (next == null)
            {
                return null;
            }
            else
            {
                return new ModelView(next, _swInstance);
            }
        }
        public bool SetCameraByName(string name)
        {
            return _view.SetCameraByName(name);
        }
        public void ZoomByFactor(double factor)
        {
            _view.ZoomByFactor(factor);
        }
        public void TranslateBy(double x, double y)
        {
            _view.TranslateBy(x,y);
        }
        public void RotateAboutCenter(double xAngle, double yAngle)
        {
            _view.RotateAboutCenter(xAngle, yAngle);
        }
        public void TurnBy(double xAngle, double yAngle)
        {
            _view.TurnBy(xAngle, yAngle);
        }
        public void GraphicsRedraw()
        {
            // Graphics updates are forced on just for this redraw, and the caller's setting is put
            // back afterwards. For example, with updates off, the view still repaints and updates
            // stay off. An empty array is passed to GraphicsRedraw.
            bool currentState = EnableGraphicsUpdate;
            EnableGraphicsUpdate = true;
            _view.GraphicsRedraw(new double[] {});
            EnableGraphicsUpdate = currentState;
        }
        public void Activate()
        {
            _view.Activate();
        }
        public IntPtr GetViewHWndx64()
        {
            // The 64-bit window handle value is wrapped in an IntPtr.
            return new IntPtr(_view.GetViewHWndx64());
        }
        public Mouse GetMouse()
        {
            return new Mouse(_view.GetMouse());
        }
        /// <summary>
        /// Two null views count as equal and a single null as unequal. Two live views are compared
        /// by COM identity through IsSame, not by wrapper reference.
        /// </summary>
        public bool Equals(SolidWorks.Interop.sldworks.ModelView swModelView)
        {
            SolidWorks.Interop.sldworks.ModelView ic = _view;
            SolidWorks.Interop.sldworks.ModelView ic2 = swModelView;
            if (ic2 == null && ic == null) { return true; }
            if (ic == null) { return false; }  // other is not null at this point
            if (ic2 == null) { return false; } //this is not null at this point
            return _swInstance.IsSame(ic, ic2);
        }

        public override bool Equals(object obj)
        {
            // A non-ModelView argument becomes null, which compares equal only when this wrapper's
            // own view is null.
            return Equals((obj as ModelView)?._view);
        }

        /// <summary>
        /// A constant keeps the hash consistent with Equals, whose IsSame comparison gives no
        /// per-object value to hash; every instance falls into one bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// Returns at once when the view is already gone. The destroy handler is removed first,
        /// while _view still resolves, and the camera wrapper is disposed before base.Dispose
        /// releases the view itself.
        /// </summary>
        public override void Dispose()
        {
            if (_view == null) { return; }
            unregisterDestroyNotify2EventHandler(DestroyNotify2EventHandler);
            _swInstance = null;
            if (_camera != null) _camera.Dispose();
            base.Dispose();
        }
        /// <summary>
        /// The handler arrives as object and is cast to the ViewChangeNotify delegate type, so a
        /// handler of another type throws InvalidCastException. ComAwareEventInfo then removes it
        /// from the view's COM event source.
        /// </summary>
        public void unregisterViewChangeNotifyEventHandler(object eventHandler)
        {
            new ComAwareEventInfo(
                typeof(SolidWorks.Interop.sldworks.DModelViewEvents_Event), "ViewChangeNotify").RemoveEventHandler(
                _view, (SolidWorks.Interop.sldworks.DModelViewEvents_ViewChangeNotifyEventHandler)eventHandler);
        }
        /// <summary>
        /// Holds the result of registerDestroyNotify2EventHandler from the constructor; Dispose
        /// hands it back to unregisterDestroyNotify2EventHandler.
        /// </summary>
        private object DestroyNotify2EventHandler;
        public void unregisterDestroyNotify2EventHandler(object eventHandler)
        {
            // The view's event is removed directly: COM-aware event access is not there off Windows.
            _view.DestroyNotify2 -= (SolidWorks.Interop.sldworks.DModelViewEvents_DestroyNotify2EventHandler)eventHandler;
        }
        /// <summary>
        /// Forwards to ViewDestroyCallback only when destroyType is 0 and a callback is set; other
        /// destroy types are ignored, and 0 is always returned to the view.
        /// </summary>
        private int OnViewDestroyNotify (int destroyType)
        {
            if(destroyType == 0 && ViewDestroyCallback != null)
            {
                ViewDestroyCallback(this);
            }
            return 0;
        }

        /// <summary>
        /// Same pattern as unregisterViewChangeNotifyEventHandler, applied to the RepaintNotify
        /// event and its delegate type.
        /// </summary>
        public void unregisterRepaintNotifyEventHandler(object eventHandler)
        {
            new ComAwareEventInfo(
                typeof(SolidWorks.Interop.sldworks.DModelViewEvents_Event), "RepaintNotify").RemoveEventHandler(
                _view, (SolidWorks.Interop.sldworks.DModelViewEvents_RepaintNotifyEventHandler)eventHandler);
        }
        /// <summary>
        /// Same pattern, applied to BufferSwapNotify.
        /// </summary>
        public void unregisterBufferSwapNotifyEventHandler(object eventHandler)
        {
            new ComAwareEventInfo(
                typeof(SolidWorks.Interop.sldworks.DModelViewEvents_Event), "BufferSwapNotify").RemoveEventHandler(
                _view, (SolidWorks.Interop.sldworks.DModelViewEvents_BufferSwapNotifyEventHandler)eventHandler);
        }
        /// <summary>
        /// Same pattern, applied to RenderLayer0Notify.
        /// </summary>
        public void unregisterRenderLayer0NotifyEventHandler(object eventHandler)
        {
            new ComAwareEventInfo(
                typeof(SolidWorks.Interop.sldworks.DModelViewEvents_Event), "RenderLayer0Notify").RemoveEventHandler(
                _view, (SolidWorks.Interop.sldworks.DModelViewEvents_RenderLayer0NotifyEventHandler)eventHandler);
        }
    }
}
