namespace SW_API
{
    using System;
    using SystemEx;
    using static SW_API.SWExtension;

    /// <summary>
    /// Defines SolidWorks camera API.
    /// </summary>
    public class Camera : Feature
    {
        /// <summary>
        /// Command that opens the edit feature property page.
        /// </summary>
        private const int EditFeatureCommand = 1296;

        /// <summary>
        /// Gets .COM object instance.
        /// </summary>
        internal new SolidWorks.Interop.sldworks.Camera? _camera => ComObject as SolidWorks.Interop.sldworks.Camera;

        /// <summary>
        /// Initializes <see cref="Camera"/> feature.
        /// </summary>
        /// <param name="camera"><see cref="SolidWorks.Interop.sldworks.Camera">.COM Camera instance</see></param>
        /// <param name="swInstance"><see cref="SldWorks"/> instance.</param>
        internal Camera(SolidWorks.Interop.sldworks.Camera camera, SldWorks swInstance) : base(camera as SolidWorks.Interop.sldworks.Feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE)
        {
            // Kept here because the camera accessors and the property-page helper use this
            // instance.
            _swInstance = swInstance;
        }

        /// <summary>
        /// <inheritdoc cref="SWComObject.IsValid()"/>
        /// </summary>
        /// <returns><inheritdoc cref="SWComObject.IsValid()"/></returns>
        public override bool IsValid()
        {
            // Valid only when the wrapped COM object is a Camera; the accessors below dereference
            // it without a check.
            return _camera != null;
        }

        /// <summary>
        /// Gets the apsect ratio of this view, which is a ratio of the view's height to its width.
        /// </summary>
        public double AspectRatio
        {
            get { return _camera.AspectRatio; }
        }

        /// <summary>
        /// Gets whether the depth of field is enabled for a perspective camera.
        /// </summary>
        public bool DepthOfFieldEnabled
        {
            get { return _camera.DepthOfFieldEnabled; }
        }

        /// <summary>
        /// Gets the offset from the target point to the plan, that has the same focus as the target point.
        /// </summary>
        public double DepthOfFieldOffset
        {
            get { return _camera.DepthOfFieldOffset; }
        }

        /// <summary>
        /// Gets the viewfield angle for a perspective camera.
        /// </summary>
        public double FieldOfViewAngle
        {
            get { return _camera.FieldOfViewAngle; }
        }

        /// <summary>
        /// Gets the viewfield width for a perspective camera.
        /// </summary>
        public double FieldOfViewDepth
        {
            get { return _camera.FieldOfViewDepth; }
        }

        /// <summary>
        /// Gets the viewfield heights for a perspective camera.
        /// </summary>
        public double FieldOfViewHeight
        {
            get { return _camera.FieldOfViewHeight; }
        }

        /// <summary>
        /// Gets the ID of the camera.
        /// </summary>
        public int CameraID
        {
            get { return _camera.ID; }
        }

        /// <summary>
        /// Gets or sets whether the current camera position is locked.
        /// </summary>
        public bool LockCameraPosition
        {
            get { return _camera.LockCameraPosition; }
            set { _camera.LockCameraPosition = value; }
        }

        /// <summary>
        /// Gets or sets whether the camera should have perspective enabled.
        /// When the <see cref="UseCustomPerspective">UseCustomPerspective</see> is set to true, this value is used to define
        /// the perspective, otherwise it returns the default value from .COM.
        /// </summary>
        /// <remarks>
        /// Standard camera perspective property from .COM is not properly updatable.
        /// If this value is attempted to be changed using the respective .COM property,
        /// the <see cref="Camera"/> in Feature Manager design tree gets invalid, and cannot be accessed again,
        /// until the document is manually saved using shortcut ALT+CRTL+S.
        /// This issue is work aorund by utilizing the <see cref="CameraPMP"/>.
        /// </remarks>
        public bool Perspective
        {
            // With UseCustomPerspective off, the stored custom value is ignored and the native
            // value is read.
            get => UseCustomPerspective ? CustomPerspectiveValue : _camera.Perspective;
            // The setter never writes to the native camera; the value reaches the feature only
            // through the property page.
            set => CustomPerspectiveValue = value;
        }

        /// <summary>
        /// Gets or sets whether custom <see cref="Perspective"/> value should be used.
        /// </summary>
        /// <remarks>The default value is <see langword="false"/>.</remarks>
        public bool UseCustomPerspective { get; set; } = false;

        /// <summary>
        /// Custom value of the <see cref="Perspective"/> property.
        /// </summary>
        private bool CustomPerspectiveValue { get; set; }

        /// <summary>
        /// Gets or sets the pitch angle, in radians, for the floating camera.
        /// </summary>
        public double Pitch
        {
            get { return _camera.Pitch; }
            set { _camera.Pitch = value; }
        }

        /// <summary>
        /// Gets or sets the camera position type.
        /// </summary>
        public CameraPositionType PositionType
        {
            get => (CameraPositionType)_camera.PositionType;
            set => _camera.PositionType = (int)value;
        }

        /// <summary>
        /// Gets or sets the rotation roll angle, in radians, for the camera.
        /// </summary>
        public double RotationRollAngle
        {
            get => _camera.RotationRollAngle;
            set => _camera.RotationRollAngle = value;
        }

        /// <summary>
        /// Indicates whether to use the selected entity to set the <see cref="Camera"/> roll angle.
        /// </summary>
        public bool RotationRollBySelection
        {
            get => _camera.RotationRollBySelection;
            set => _camera.RotationRollBySelection = value;
        }

        /// <summary>
        /// Gets or sets the entity used to set the <see cref="RotationRollAngle"/>.
        /// </summary>
        public Entity RotationRollEntity
        {
            get => new Entity(_camera.RotationRollEntity, _swInstance);
            set => _camera.RotationRollEntity = value.AsNativeObject();
        }

        /// <summary>
        /// Indicates whether to flip the <see cref="RotationRollAngle">rotation roll angle direction</see>.
        /// </summary>
        public bool RotationRollFlipDirection
        {
            get => _camera.RotationRollFlipDirection;
            set => _camera.RotationRollFlipDirection = value;
        }

        /// <summary>
        /// Indicates whether to use the selection position to set the <see cref="Camera">camera</see>'s target point.
        /// </summary>
        public bool TargetPointBySelection
        {
            get => _camera.TargetPointBySelection;
            set => _camera.TargetPointBySelection = value;
        }

        /// <summary>
        /// Gets or sets the <see cref="Camera"/> target position in model space (world coordinates).
        /// </summary>
        public Vector3 TargetPointPosition
        {
            get
            {
                // An empty array here makes the index below throw, so a missing point surfaces as
                // IndexOutOfRangeException.
                double[] position = _camera.TargetPointPosition.ArrayData as double[] ?? Array.Empty<double>();
                return new Vector3(position[0], position[1], position[2]);
            }
            set
            {
                // The target point is set as a new math point built from the three coordinates.
                _camera.TargetPointPosition = SWExtension.SW_CreatePoint(_swInstance.MathUtility._mathUtility, 
                    new double[] { value.X, value.Y, value.Z }) as SolidWorks.Interop.sldworks.MathPoint;
            }
        }


        /// <summary>
        /// Gets or sets the camera type.
        /// </summary>
        public CameraType Type
        {
            get => (CameraType)_camera.Type;
            set => _camera.Type = (int)value;
        }

        /// <summary>
        /// Gets or sets the yaw angle, in radians, for the floating camera.
        /// </summary>
        public double Yaw
        {
            get => _camera.Yaw;
            set => _camera.Yaw = value;
        }

        /// <summary>
        /// Gets the viewing vector of this <see cref="Camera">camera</see>.
        /// </summary>
        /// <returns>A unit vector that represents the viewing transform of this camera.</returns>
        public Vector3 GetViewVector()
        {
            double[]? vector = _camera.GetViewVector().ArrayData as double[];
            return new Vector3(vector![0], vector[1], vector[2]);
        }

        /// <summary>
        /// Gets the up vector of this <see cref="Camera">camera</see>.
        /// </summary>
        /// <returns>A unit vector that represents the up vector of this camera.</returns>
        public Vector3 GetUpVector()
        {
            double[]? vector = _camera.GetUpVector().ArrayData as double[];
            return new Vector3(vector![0], vector[1], vector[2]);
        }

        /// <summary>
        /// Gets the <see cref="Vector3">position</see> of this <see cref="Camera">camera</see>.
        /// </summary>
        /// <returns>The position of this camera in world space.</returns>
        public Vector3 GetPosition()
        {
            double[]? position = _camera.GetPosition().ArrayData as double[];
            return new Vector3(position![0], position[1], position[2]);
        }

        /// <summary>
        /// Gets the <see cref="Vector3">position</see> of this <see cref="Camera">camera</see>.
        /// </summary>
        /// <param name="cameraPositionType">Camera position type.</param>
        /// <returns>The position of this camera in world space.</returns>
        public Vector3 GetCameraPosition(CameraPositionType cameraPositionType)
        {
            double[] position = new double[3];
            switch (cameraPositionType)
            {
                case CameraPositionType.Cartesian:
                    // The three outputs are written straight into the array slots, for example x,
                    // y, z in Cartesian mode.
                    _camera.GetPositionCartesian(out position[0], out position[1], out position[2]);
                    break;
                case CameraPositionType.Spherical:
                    _camera.GetPositionSpherical(out position[0], out position[1], out position[2]);
                    break;
                default:
                    // Any other position type falls back to the plain position vector.
                    return GetPosition();
            }
            return new Vector3(position[0], position[1], position[2]);
        }

        /// <summary>
        /// Sets the <see cref="Vector3">position</see> of this <see cref="Camera">camera</see>.
        /// </summary>
        /// <param name="cameraPositionType">Camera position type.</param>
        /// <param name="cameraPosition">The position of this camera in world space.</param>
        public void SetCameraPosition(CameraPositionType cameraPositionType, Vector3 cameraPosition)
        {
            switch (cameraPositionType)
            {
                case CameraPositionType.Cartesian:
                    _camera.SetPositionCartesian(cameraPosition.X, cameraPosition.Y, cameraPosition.Z);
                    break;
                case CameraPositionType.Spherical:
                    _camera.SetPositionSpherical(cameraPosition.X, cameraPosition.Y, cameraPosition.Z);
                    break;
                default:
                    // Unlike GetCameraPosition, unknown types are rejected rather than given a
                    // fallback.
                    throw new SWAPIException($"Unrecognized camera type: {cameraPositionType}");
            }
        }

        /// <summary>
        /// Gets <see cref="Camera">camera'</see>s focal distance.
        /// </summary>
        /// <returns>Focal distance.</returns>
        public double GetFocalDistance()
        {
            return _camera.GetFocalDistance();
        }

        /// <summary>
        /// Gets the distance to the <see cref="Camera">camera</see>'s point of interest.
        /// </summary>
        /// <returns>Distance to the point of interest.</returns>
        public double GetPointOfInterestDistance()
        {
            return _camera.GetPointOfInterestDistance();
        }

        /// <summary>
        /// Invokes CameraPMP to edit the camera.
        /// </summary>
        /// <returns><see cref="CameraPMP"/> instance that can be used to edit camera properties not available in default .COM interface.</returns>
        /// <exception cref="SWAPIException">If the PMP window fails to open.</exception>
        internal CameraPMP OpenCameraPMP()
        {
            // The camera must be the current selection so the edit command opens its property
            // page.
            Select(false, 0);

            // RunCommand opens the edit feature page; a false result means no page opened.
            if (!_swInstance.GetActiveDocument().RunCommand(EditFeatureCommand, string.Empty))
                throw new SWAPIException("Failed to open Camera PMP window.");

            // The property page must already be open, since CameraPMP looks up its window on
            // construction.
            return new CameraPMP(this);
        }
    }
}
