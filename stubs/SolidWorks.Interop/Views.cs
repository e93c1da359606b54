// Stands in for the CAD host's model views and their events (SolidWorks.Interop.sldworks).
namespace SolidWorks.Interop.sldworks
{
    public delegate int DModelViewEvents_ViewChangeNotifyEventHandler(object View);
    public delegate int DModelViewEvents_DestroyNotify2EventHandler(int DestroyType);
    public delegate int DModelViewEvents_RepaintNotifyEventHandler(int paintType);
    public delegate int DModelViewEvents_BufferSwapNotifyEventHandler();
    public delegate int DModelViewEvents_RenderLayer0NotifyEventHandler();

    /// <summary>The events of a model view.</summary>
    public interface DModelViewEvents_Event
    {
        event DModelViewEvents_ViewChangeNotifyEventHandler ViewChangeNotify;
        event DModelViewEvents_DestroyNotify2EventHandler DestroyNotify2;
        event DModelViewEvents_RepaintNotifyEventHandler RepaintNotify;
        event DModelViewEvents_BufferSwapNotifyEventHandler BufferSwapNotify;
        event DModelViewEvents_RenderLayer0NotifyEventHandler RenderLayer0Notify;
    }

    public partial class ModelView : DModelViewEvents_Event
    {
        public event DModelViewEvents_ViewChangeNotifyEventHandler ViewChangeNotify;
        public event DModelViewEvents_DestroyNotify2EventHandler DestroyNotify2;
        public event DModelViewEvents_RepaintNotifyEventHandler RepaintNotify;
        public event DModelViewEvents_BufferSwapNotifyEventHandler BufferSwapNotify;
        public event DModelViewEvents_RenderLayer0NotifyEventHandler RenderLayer0Notify;

        /// <summary>Tells the view's listeners it goes away (0: the view is destroyed).</summary>
        internal void RaiseDestroy() => DestroyNotify2?.Invoke(0);
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class Camera : Feature
    {
        public double AspectRatio { get; set; }
        public bool DepthOfFieldEnabled { get; set; }
        public double DepthOfFieldOffset { get; set; }
        public double FieldOfViewAngle { get; set; }
        public double FieldOfViewDepth { get; set; }
        public double FieldOfViewHeight { get; set; }
        public double GetFocalDistance() => default;
        public double GetPointOfInterestDistance() => default;
        public dynamic GetPosition() => default;
        public void GetPositionCartesian(out double p0, out double p1, out double p2) { p0 = default; p1 = default; p2 = default; }
        public void GetPositionSpherical(out double p0, out double p1, out double p2) { p0 = default; p1 = default; p2 = default; }
        public dynamic GetUpVector() => default;
        public dynamic GetViewVector() => default;
        public int ID { get; set; }
        public bool LockCameraPosition { get; set; }
        public bool Perspective { get; set; }
        public double Pitch { get; set; }
        public int PositionType { get; set; }
        public double RotationRollAngle { get; set; }
        public bool RotationRollBySelection { get; set; }
        public dynamic RotationRollEntity { get; set; }
        public bool RotationRollFlipDirection { get; set; }
        public void SetPositionCartesian(double x, double y, double z) { }
        public void SetPositionSpherical(double x, double y, double z) { }
        public bool TargetPointBySelection { get; set; }
        public MathPoint TargetPointPosition { get; set; }
        public int Type { get; set; }
        public double Yaw { get; set; }
    }
    public partial class DragArrowManipulator : Manipulator
    {
    }
    public partial class DragOperator
    {
        public void AddComponent(Component2 _component, bool p1) { }
        public bool BeginDrag() => default;
        public bool CollisionDetectionEnabled { get; set; }
        public bool DragAsUI(MathTransform _mathTransform) => default;
        public int DragMode { get; set; }
        public bool EndDrag() => default;
        public bool GraphicsRedrawEnabled { get; set; }
        public void SetDragPoint(double[] p0) { }
    }
    public partial class Manipulator
    {
        public object GetSpecificManipulator() => default;
    }
    public partial class ModelView
    {
        public void Activate() { }
        public void AddPerspective() { }
        public Camera Camera { get; set; }
        public int DisplayMode { get; set; }
        public void DrawHighlightedItems() { }
        public bool EnableGraphicsUpdate { get; set; }
        public int FrameHeight { get; set; }
        public int FrameLeft { get; set; }
        public int FrameState { get; set; }
        public int FrameTop { get; set; }
        public int FrameWidth { get; set; }
        public object GetEyePoint() => default;
        public double GetIsoPlaneDistance() => default;
        public Mouse GetMouse() => default;
        public dynamic GetNext() => default;
        public dynamic GetViewHWndx64() => default;
        public double GetViewPlaneDistance() => default;
        public void GraphicsRedraw(double[] p0) { }
        public bool HasPerspective() => default;
        public int HlrQuality { get; set; }
        public MathTransform Orientation3 { get; set; }
        public void RemovePerspective() { }
        public void RotateAboutCenter(double xAngle, double yAngle) { }
        public double Scale2 { get; set; }
        public bool SetCameraByName(string name) => default;
        public void SetEyePoint(double[] p0) { }
        public bool SuppressWaitCursorDuringRedraw { get; set; }
        public MathTransform Transform { get; set; }
        public void TranslateBy(double x, double y) { }
        public MathVector Translation3 { get; set; }
        public void TurnBy(double xAngle, double yAngle) { }
        public void ZoomByFactor(double factor) { }
    }
    public partial class ModelViewManager
    {
        public Manipulator CreateManipulator(int p0, object handler) => default;
    }
    public partial class Mouse
    {
        public bool MoveXYZ(double p0, double p1, double p2, int temp) => default;
    }
    public partial class PlaneManipulator : Manipulator
    {
    }
    public partial class SWScene
    {
        public bool AccurateEnvLighting { get; set; }
        public double AspectRatio { get; set; }
        public int BackgroundBottomGradientColor { get; set; }
        public double BackgroundBrightness { get; set; }
        public string BackgroundEnvImage { get; set; }
        public string BackgroundImage { get; set; }
        public int BackgroundTopGradientColor { get; set; }
        public int BackgroundType { get; set; }
        public bool DeleteFloorAppearance() => default;
        public double EnvironmentRotation { get; set; }
        public double EnvironmentSize { get; set; }
        public bool FitToSWWindow { get; set; }
        public bool FixedAspectRatio { get; set; }
        public bool FlattenFloor { get; set; }
        public int FloorAlignment { get; set; }
        public bool FloorAutoSize { get; set; }
        public double FloorDepth { get; set; }
        public bool FloorDirection { get; set; }
        public double FloorOffset { get; set; }
        public bool FloorOffsetDirection { get; set; }
        public bool FloorReflections { get; set; }
        public double FloorRotation { get; set; }
        public dynamic FloorSelection { get; set; }
        public bool FloorShadows { get; set; }
        public double FloorWidth { get; set; }
        public void GetFloorNormal(ref MathPoint sldworksPoint, ref MathVector sldworksVector) { }
        public void GetP2SFileName(ref string fileName) { }
        public double HorizonHeight { get; set; }
        public bool KeepBackground { get; set; }
        public bool Modify() => default;
        public bool OffsetToGeometry() => default;
        public double RenderingBrightness { get; set; }
        public double SceneReflectivity { get; set; }
    }
    public partial class TriadManipulator : Manipulator
    {
    }
}
