// Stands in for the CAD host's model views and their events, and its cameras with their property page
// (SolidWorks.Interop.sldworks).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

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

    /// <summary>
    /// A camera feature. Its position is kept in Cartesian coordinates; spherical ones are the distance from
    /// the origin, the longitude about Y from +Z and the latitude from the XZ plane (radians).
    /// </summary>
    public partial class Camera
    {
        double _x, _y, _z;

        public void GetPositionCartesian(out double x, out double y, out double z) { x = _x; y = _y; z = _z; }
        public void SetPositionCartesian(double x, double y, double z) { _x = x; _y = y; _z = z; }

        public void GetPositionSpherical(out double distance, out double longitude, out double latitude)
        {
            distance = Math.Sqrt(_x * _x + _y * _y + _z * _z);
            longitude = Math.Atan2(_x, _z);
            latitude = distance == 0 ? 0 : Math.Asin(_y / distance);
        }

        public void SetPositionSpherical(double distance, double longitude, double latitude)
        {
            SetPositionCartesian(distance * Math.Cos(latitude) * Math.Sin(longitude), distance * Math.Sin(latitude), distance * Math.Cos(latitude) * Math.Cos(longitude));
        }

        /// <summary>
        /// Opens the camera's property page: a window titled "dvePage ScrollView" whose first child holds the
        /// controls, named by their IDs: 1 show numeric controls, 2 perspective, 3 field of view depth and
        /// 4 height (the document's unit), 5 field of view angle (degrees), 6 aspect ratio (height to width: 1, 0.75, 0.5625).
        /// </summary>
        internal Form OpenPage()
        {
            var controls = new Panel { Dock = DockStyle.Fill };
            var length = (UserUnit)Document.GetUserUnit(0);
            var ratios = new ComboBox { Name = "6", DropDownStyle = ComboBoxStyle.DropDownList };
            ratios.Items.AddRange(new object[] { 1.0.ToString(), 0.75.ToString(), 0.5625.ToString() });
            controls.Controls.AddRange(new Control[] { new CheckBox { Name = "1" }, new CheckBox { Name = "2", Checked = Perspective },
                new TextBox { Name = "3", Text = length.Format(FieldOfViewDepth) },
                new TextBox { Name = "4", Text = length.Format(FieldOfViewHeight) },
                new TextBox { Name = "5", Text = UserUnit.Angle.Format(FieldOfViewAngle) }, ratios });
            var page = new Form { Text = "dvePage ScrollView", ShowInTaskbar = false };
            page.Controls.Add(controls);
            page.Show();
            return page;
        }

        /// <summary>OK on the page: its values become the camera's.</summary>
        internal void Apply(Form page)
        {
            var controls = page.Controls[0].Controls;
            var length = (UserUnit)Document.GetUserUnit(0);
            Perspective = ((CheckBox)controls["2"]).Checked;
            FieldOfViewDepth = length.Parse(controls["3"].Text);
            FieldOfViewHeight = length.Parse(controls["4"].Text);
            FieldOfViewAngle = UserUnit.Angle.Parse(controls["5"].Text);
            if (controls["6"].Text != "")
                AspectRatio = double.Parse(controls["6"].Text);
        }
    }

    /// <summary>The document's cameras are the camera features of its tree; the view's default camera is not one.</summary>
    public partial class ModelDocExtension
    {
        Camera _defaultCamera;
        (Form Page, Camera Camera) _open;

        IEnumerable<Camera> Cameras => _doc.AllFeatures().OfType<Camera>();

        public int GetCameraCount() => Cameras.Count();
        /// <summary>
        /// Here i is a zero-based position among the camera features, and a position past the end
        /// gives null; the host looks a camera up by its ID.
        /// </summary>
        public Camera GetCameraById(int i) => Cameras.ElementAtOrDefault(i);
        public Camera GetCameraDefinition() => _defaultCamera ?? (_defaultCamera = NewCamera(null));

        /// <summary>Adds a camera named Camera1, Camera2..., aimed at the origin, positioned in Cartesian coordinates.</summary>
        public Camera InsertCamera()
        {
            int n = 1;
            while (_doc.FeatureByName("Camera" + n) != null) n++;
            return _doc.AddFeature(NewCamera("Camera" + n));
        }

        static Camera NewCamera(string name) => new Camera { Name = name, TypeName = "CameraFeature", Type = 1, PositionType = 1, TargetPointPosition = new MathPoint() };

        /// <summary>Runs a host command: 1296 edits the selected camera in its property page, -2 (OK) and -1 (Cancel) close the page.</summary>
        public bool RunCommand(int commandID, string newTitle)
        {
            // Any other command ID, or an ID that does not fit the page's state, does nothing and
            // returns false, whereas the host runs every command it defines.
            if (commandID == 1296 && _open.Page == null && _doc.SelectionManager.Items.FirstOrDefault().Object is Camera camera)
                _open = (camera.OpenPage(), camera);
            else if ((commandID == -2 || commandID == -1) && _open.Page != null)
            {
                if (commandID == -2)
                    _open.Camera.Apply(_open.Page);
                _open.Page.Close();
                _open = default;
            }
            else
                return false;
            return true;
        }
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
