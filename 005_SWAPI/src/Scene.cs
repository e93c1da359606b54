/*
 * Wraps a SolidWorks scene COM object and exposes its rendering, background and floor settings as
 * pass-through properties. Each property reads or writes the underlying object on every access, so
 * nothing is cached here. The stored SldWorks instance serves two purposes: Equals uses it to
 * compare COM objects, and GetFloorNormal uses its math utility to build geometry arguments.
 * Dispose drops that instance before the base wrapper is disposed.
 */
using SolidWorks.Interop.sldworks;

namespace SW_API
{
    public class Scene : SWComObject
    {
        /// <summary>
        /// Needed for IsSame comparisons and MathUtility access; it is cleared in Dispose.
        /// </summary>
        private SldWorks _swInstance;
        /// <summary>
        /// The `as` cast yields null if the wrapped object is missing or is not a scene, so member
        /// access through it then throws NullReferenceException.
        /// </summary>
        internal SolidWorks.Interop.sldworks.SWScene _scene { get { return (ComObject as SolidWorks.Interop.sldworks.SWScene); } }

        internal Scene(SolidWorks.Interop.sldworks.SWScene scene, SldWorks swInstance) : base(scene) { _swInstance = swInstance; }

        public bool AccurateEnvLighting { get { return _scene.AccurateEnvLighting; } set { _scene.AccurateEnvLighting = value; } }
        public double AspectRatio { get { return _scene.AspectRatio; }  }
        public int BackgroundBottomGradientColor { get { return _scene.BackgroundBottomGradientColor; } set { _scene.BackgroundBottomGradientColor = value; } }
        public double BackgroundBrightness { get { return _scene.BackgroundBrightness; } set { _scene.BackgroundBrightness = value; } }
        public string BackgroundEnvImage { get { return _scene.BackgroundEnvImage; } set { _scene.BackgroundEnvImage = value; } }
        public string BackgroundImage { get { return _scene.BackgroundImage; } set { _scene.BackgroundImage = value; } }
        public int BackgroundTopGradientColor { get { return _scene.BackgroundTopGradientColor; } set { _scene.BackgroundTopGradientColor = value; } }
        public int BackgroundType { get { return _scene.BackgroundType; } set { _scene.BackgroundType = value; } }
        public double EnvironmentRotation { get { return _scene.EnvironmentRotation; } set { _scene.EnvironmentRotation = value; } }
        public double EnvironmentSize { get { return _scene.EnvironmentSize; } set { _scene.EnvironmentSize = value; } }
        public bool FitToSWWindow { get { return _scene.FitToSWWindow; } set { _scene.FitToSWWindow = value; } }
        public bool FixedAspectRatio { get { return _scene.FixedAspectRatio; } set { _scene.FixedAspectRatio = value; } }
        public bool FlattenFloor { get { return _scene.FlattenFloor; } set { _scene.FlattenFloor = value; } }
        public int FloorAlignment { get { return _scene.FloorAlignment; } set { _scene.FloorAlignment = value; } }
        public bool FloorAutoSize { get { return _scene.FloorAutoSize; } set { _scene.FloorAutoSize = value; } }
        public double FloorDepth { get { return _scene.FloorDepth; } set { _scene.FloorDepth = value; } }
        public bool FloorDirection { get { return _scene.FloorDirection; } set { _scene.FloorDirection = value; } }
        public double FloorOffset { get { return _scene.FloorOffset; } set { _scene.FloorOffset = value; } }
        public bool FloorOffsetDirection { get { return _scene.FloorOffsetDirection; } set { _scene.FloorOffsetDirection = value; } }
        public bool FloorReflections { get { return _scene.FloorReflections; } set { _scene.FloorReflections = value; } }
        public double FloorRotation { get { return _scene.FloorRotation; } set { _scene.FloorRotation = value; } }
        
        /// <summary>
        /// Bridges the SolidWorks appearance object and the AppearanceSetting wrapper in both
        /// directions.
        /// </summary>
        public AppearanceSetting FloorSelection
        {
            // Each read builds a new wrapper, so two reads give distinct AppearanceSetting
            // instances over the same COM object.
            get { return (_scene.FloorSelection == null) ? null : new AppearanceSetting(_scene.FloorSelection); }
            // Assigning null clears the floor appearance on the scene instead of dereferencing the
            // wrapper.
            set { if (value != null) _scene.FloorSelection = value._asettings; else _scene.FloorSelection = null; }
        }
        
        public bool FloorShadows { get { return _scene.FloorShadows; } set { _scene.FloorShadows = value; } }
        public double FloorWidth { get { return _scene.FloorWidth; } set { _scene.FloorWidth = value; } }
        public double HorizonHeight { get { return _scene.HorizonHeight; } set { _scene.HorizonHeight = value; } }
        public bool KeepBackground { get { return _scene.KeepBackground; } set { _scene.KeepBackground = value; } }
        public double RenderingBrightness { get { return _scene.RenderingBrightness; } set { _scene.RenderingBrightness = value; } }
        public double SceneReflectivity { get { return _scene.SceneReflectivity; } set { _scene.SceneReflectivity = value; } }

        /// <summary>
        /// Returns the raw SolidWorks scene for callers that need the interop object directly.
        /// </summary>
        public object AsNative() { return _scene; }

        /// <summary>
        /// Two wrappers can hold different COM references to the same scene, so identity is decided
        /// by SolidWorks IsSame rather than by reference. An argument that is not a Scene counts as
        /// having a null scene, so it equals this instance only when this instance's scene is also
        /// null.
        /// </summary>
        public override bool Equals(object o2)
        {
            var other_scene = (o2 as Scene)?._scene;
            if (other_scene == null && _scene == null)
                return true;
            if (other_scene == null || _scene == null)
                return false;
            return _swInstance.IsSame(_scene, other_scene);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Deletes the floor appearance
        /// </summary>
        public bool DeleteFloorAppearance()
        {
            return _scene.DeleteFloorAppearance();
        }

        /// <summary>
        /// Fills point and normal from the scene's floor plane, converting SolidWorks math objects
        /// into Vector3 values.
        /// </summary>
        public void GetFloorNormal(out SystemEx.Vector3 point, out SystemEx.Vector3 normal)
        {
            // Zeroed three-element arrays create placeholder MathPoint and MathVector objects
            // whose interop handles can be passed by ref.
            var pointMP = _swInstance.MathUtility.CreatePoint(new double[3]);
            var normalMP = _swInstance.MathUtility.CreateVector(new double[3]);
            SolidWorks.Interop.sldworks.MathPoint sldworksPoint = pointMP._mathPoint;
            SolidWorks.Interop.sldworks.MathVector sldworksVector = normalMP._mathVector;

            // The call writes through both ref arguments and may replace them with different COM
            // objects.
            _scene.GetFloorNormal(ref sldworksPoint, ref sldworksVector);

            // The returned handles go back into the wrappers so that ToVector3 reads the values
            // SolidWorks produced, not the zeroed placeholders.
            pointMP._mathPoint = sldworksPoint;
            normalMP._mathVector = sldworksVector;

            point = pointMP.ToVector3();
            normal = normalMP.ToVector3();
        }
        public string GetP2SFileName()
        {
            // A ref argument must be assigned before the call; if SolidWorks leaves it unchanged,
            // the empty string is returned.
            string fileName = "";
            _scene.GetP2SFileName(ref fileName);
            return fileName;
        }
        /// <summary>
        /// Returns the success flag from the SolidWorks call unchanged.
        /// </summary>
        public bool Modify()
        {
            return _scene.Modify();
        }
        /// <summary>
        /// Resets floor's height to the geometry
        /// </summary>
        public bool OffsetToGeometry()
        {
            return _scene.OffsetToGeometry();
        }

        /// <summary>
        /// Clears the SldWorks reference before base cleanup; after this, Equals and GetFloorNormal
        /// cannot reach the application instance.
        /// </summary>
        public override void Dispose()
        {
            _swInstance = null;
            base.Dispose();
        }
    }
}
