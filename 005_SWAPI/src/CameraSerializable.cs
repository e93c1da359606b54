namespace SW_API
{
    using System;
    using SystemEx;

    /// <summary>
    /// Defines a camera that can be serialized.
    /// </summary>
    [Serializable]
    public class CameraSerializable
    {
        /// <inheritdoc cref="Camera.Name"/>
        public string? Name { get; set; }

        /// <inheritdoc cref="Camera.LockCameraPosition"/>
        public bool LockCameraPosition {  get; set; }

        /// <inheritdoc cref="Camera.Pitch"/>
        public double Pitch { get; set; }

        /// <inheritdoc cref="Camera.PositionType"/>
        public CameraPositionType PositionType { get; set; }

        /// <inheritdoc cref="Camera.RotationRollAngle"/>
        public double RotationRollAngle { get; set; }

        /// <inheritdoc cref="Camera.RotationRollFlipDirection"/>
        public bool RotationRollFlipDirection { get; set; }

        /// <inheritdoc cref="Camera.TargetPointPosition"/>
        public double[]? TargetPointPosition { get; set; }

        /// <inheritdoc cref="Camera.Type"/>
        public CameraType Type { get; set; }

        /// <inheritdoc cref="Camera.Yaw"/>
        public double Yaw { get; set; }

        /// <summary>
        /// The position of this camera in world space.
        /// Only valid if <see cref="Type"/> is set to <see cref="CameraType.Stationary"/>.
        /// </summary>
        public double[]? CameraPosition { get; set; }

        /// <inheritdoc cref="Camera.Perspective"/>
        public bool Perspective { get; set; }

        /// <summary>
        /// Gets the viewfield angle for a perspective camera.
        /// Only valid for a perspective camera.
        /// </summary>
        public double FieldOfViewAngle { get; set; }

        /// <summary>
        /// Width of the visible area at the <see cref="Camera.TargetPointPosition">target point</see>.
        /// Only valid for a parallel camera.
        /// </summary>
        public double FieldOfViewDepth { get; set; }

        /// <summary>
        /// Gets the viewfield heights for a perspective camera.
        /// </summary>
        public double FieldOfViewHeight { get; set; }

        /// <summary>
        /// Gets the apsect ratio of this view, which is a ratio of the view's height to its width.
        /// </summary>
        public double AspectRatio {  get; set; }

        /// <summary>
        /// Populates all fields with values from the given <see cref="Camera">camera</see>.
        /// </summary>
        /// <param name="swCamera">The SolidWorks camera.</param>
        public void PopulateFromCamera(Camera swCamera)
        {
            Name = swCamera.Name;

            LockCameraPosition = swCamera.LockCameraPosition;
            PositionType = swCamera.PositionType;
            RotationRollAngle = swCamera.RotationRollAngle;
            
            RotationRollFlipDirection = swCamera.RotationRollFlipDirection;

            // Skipping RotationRollBySelection and TargetPointBySelection,
            // since they are windgets in the camera feature, and
            // cannot be accessible programatically.

            TargetPointPosition = new double[] { swCamera.TargetPointPosition.X, swCamera.TargetPointPosition.Y, swCamera.TargetPointPosition.Z };
            // Type is read before the branch below, and the branch decides which position fields
            // are stored.
            Type = swCamera.Type;

            // A floating camera stores yaw and pitch; any other camera stores an explicit position
            // in PositionType coordinates.
            if (swCamera.Type == CameraType.Floating)
            {
                Yaw = swCamera.Yaw;
                Pitch = swCamera.Pitch;
            }
            else
            {
                // CameraPosition stays null for floating cameras.
                CameraPosition = (swCamera.GetCameraPosition(PositionType)).ToArr3();
            }

            Perspective = swCamera.Perspective;
            FieldOfViewAngle = swCamera.FieldOfViewAngle;
            FieldOfViewDepth = swCamera.FieldOfViewDepth;
            FieldOfViewHeight = swCamera.FieldOfViewHeight;
            AspectRatio = swCamera.AspectRatio;
        }

        /// <summary>
        /// Copies relevant properties from this instance to given <see cref="Camera">camera</see> instance.
        /// </summary>
        /// <remarks>This removes any checks.</remarks>
        /// <param name="swCamera">The <see cref="Camera"/> instance to write into.</param>
        public void PopulateToCameraPMP(ref Camera swCamera)
        {
            // Fails with SWAPIException when the property page cannot be opened.
            var cameraPMP = swCamera.OpenCameraPMP();

            // Need this, otherwise other methods wont work.
            cameraPMP.SetShowNumericControls(true);

            // Perspective is set first because the angle field below is only written for a
            // perspective camera, and the depth field only for a parallel camera.
            cameraPMP.SetPerspective(Perspective);

            cameraPMP.SetAspectRatio(AspectRatio);
            cameraPMP.SetFieldOfViewHeight(FieldOfViewHeight);

            if (Perspective)
            {
                cameraPMP.SetFieldOfViewAngle(FieldOfViewAngle);
            }
            else
            {
                cameraPMP.SetFieldOfViewDepth(FieldOfViewDepth);
            }

            // Closing with true confirms the page, so these settings are applied to the feature.
            cameraPMP.ClosePMP(true);
        }

        /// <summary>
        /// Copies relevant properties from this instance to given <see cref="Camera">camera</see> instance.
        /// </summary>
        /// <param name="swCamera">The <see cref="Camera"/> instance to write into.</param>
        public void PopulateToCamera(ref Camera swCamera)
        {
            // Order matters: PositionType must be set before SetCameraPosition uses it, and Type
            // before the branch reads it back from the camera.
            swCamera.Name = Name;

            swCamera.LockCameraPosition = LockCameraPosition;
            swCamera.PositionType = PositionType;
            swCamera.RotationRollAngle = RotationRollAngle;

            swCamera.RotationRollFlipDirection = RotationRollFlipDirection;

            // Throws when TargetPointPosition was never populated.
            swCamera.TargetPointPosition = new Vector3(
                TargetPointPosition![0],
                TargetPointPosition[1],
                TargetPointPosition[2]);
            swCamera.Type = Type;

            if (swCamera.Type == CameraType.Floating)
            {
                swCamera.Pitch = Pitch;
                swCamera.Yaw = Yaw;
            }
            else
            {
                // Throws when CameraPosition is null, as it is for a serialized floating camera.
                swCamera.SetCameraPosition(PositionType, CameraPosition!.ToVector3());
            }
        }
    }
}
