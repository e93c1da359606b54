namespace SW_API
{
    using System;
    using System.Linq;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using SystemEx;

    /// <summary>
    /// Utility that contains functions that can alter the <see cref="Camera"/>.
    /// The methods use <see href="https://en.wikipedia.org/wiki/Win32_API">WinApi</see> to interact with the windows handler.
    /// </summary>
    /// <remarks>
    /// Use caution when using this utility, as it can cause failures.
    /// </remarks>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class CameraPMP : NativeWindow, IDisposable
    {
        /// <summary>
        /// Command that confirms the property page.
        /// </summary>
        private const int OkCommand = -2;

        /// <summary>
        /// Command that cancels the property page.
        /// </summary>
        private const int CancelCommand = -1;

        /// <summary>
        /// Reference to camera<see cref="Feature"/>.
        /// </summary>
        Camera _currentCamera;

        /// <summary>
        /// Pointer to the main dialog window.
        /// </summary>
        nint _mainDialogHandle;

        /// <summary>
        /// Initializes <see cref="CameraPMP"/>.
        /// </summary>
        /// <param name="currentCamera">The camera to edit.</param>
        internal CameraPMP(Camera currentCamera)
        {
            // The camera must be set first because the window search uses its application main
            // window.
            _currentCamera = currentCamera;

            nint handle = GetPMPWindowHandle();

            // A zero handle means no visible property page was found.
            if (handle.Equals(IntPtr.Zero))
            {
                throw new Exception("Could not find window handle. Make sure the Camera PMP is open.");
            }

            AssignHandle(handle);

            if (!WinApi.IsWindow(Handle))
                throw new SWAPIException($"Unrecognized handle.");

            // The child window holding the page controls; the control setters target it by control
            // ID.
            _mainDialogHandle = WinApi.GetWindow(Handle, 5);
        }

        /// <summary>
        /// Finds the window handle for PMP page.
        /// </summary>
        /// <returns>The pointer to the window, if found, otherwise <see cref="IntPtr.Zero"/>.</returns>
        private IntPtr GetPMPWindowHandle()
        {
            nint pmpPagePtr = WinApi.FindWindow(_currentCamera._swInstance.GetMainHWnd(), ptr =>
            {
                // The page is identified by its window text, and only a visible one counts, so
                // hidden pages are skipped.
                return WinApi.GetWindowText(ptr) == "dvePage ScrollView" && WinApi.IsWindowVisible(ptr);
            } );

            if (WinApi.IsWindow(pmpPagePtr))
            {
                return pmpPagePtr;
            }
            else
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Shows additional <see href="https://help.solidworks.com/2022/english/SolidWorks/sldworks/t_Show_Numeric_Controls.htm?id=c28ebb99894941444efd63753812fe3">Manual Adjust Box</see>.
        /// </summary>
        /// <param name="enable">The state of the box.</param>
        /// <returns><see langword="true"/> on successs, otherwise <see langword="false"/>.</returns>
        internal bool SetShowNumericControls(bool enable)
        {
            // The numeric controls are toggled by checkbox control ID within the page.
            return WinApi.SetCheckBoxState((int)CameraPMP_EditControls.ShowNumericControlsCheckBox, _mainDialogHandle, enable);
        }

        /// <summary>
        /// Sets the camera type to perspective or parallel.
        /// </summary>
        /// <param name="enable">The state of the perspective property.
        /// Setting this to <see langword="false"/> will result in parallel orientation.</param>
        /// <returns><see langword="true"/> on successs, otherwise <see langword="false"/>.</returns>
        internal bool SetPerspective(bool enable)
        {
            return WinApi.SetCheckBoxState((int)CameraPMP_EditControls.PerspectiveCheckBox, _mainDialogHandle, enable);
        }

        /// <summary>
        /// Sets the width of the visible area <see href="https://help.solidworks.com/2022/english/SolidWorks/sldworks/c_dve_camera_field_of_view_depth.htm?id=f7cfcbb43e92434d81bd7c0dfefb82bb#Pg0">at the camera's target point</see>.
        /// Only valid for a parallel camera.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><see langword="true"/> on successs, otherwise <see langword="false"/>.</returns>
        internal bool SetFieldOfViewDepth(double value)
        {
            // The value is converted to the document's length unit string, as typed into the
            // field.
            string valueStr = _currentCamera._swInstance.GetActiveDocument().GetUserLengthUnit(value);
            return WinApi.SetControlText((int)CameraPMP_EditControls.FieldOfViewDepth, _mainDialogHandle, valueStr);
        }

        /// <summary>
        /// Sets the viewfield heights for a perspective camera.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><see langword="true"/> on successs, otherwise <see langword="false"/>.</returns>
        internal bool SetFieldOfViewHeight(double value)
        {
            string valueStr = _currentCamera._swInstance.GetActiveDocument().GetUserLengthUnit(value);

            // Re-checks the handle because the page may have closed since construction.
            if (WinApi.IsWindow(Handle))
            {
                nint parentHandle = WinApi.GetWindow(Handle, 5);
                return WinApi.SetControlText((int)CameraPMP_EditControls.FieldOfViewHeight, parentHandle, valueStr);
            }
            else
            {
                throw new SWAPIException($"Unrecognized handle.");
            }
        }

        /// <summary>
        /// Sets the viewfield angle for a perspective camera.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><see langword="true"/> on successs, otherwise <see langword="false"/>.</returns>
        internal bool SetFieldOfViewAngle(double value)
        {
            string valueStr = _currentCamera._swInstance.GetActiveDocument().GetUserAngleUnit(value);

            // For some reason, the control does not accept the "°" unit, at the end the angle.
            char char2Trim = '°';
            // The degree sign is removed only from the end of the string.
            if (valueStr.Contains(char2Trim))
            {
                valueStr = valueStr.TrimEnd(char2Trim);
            }

            if (WinApi.IsWindow(Handle))
            {
                nint parentHandle = WinApi.GetWindow(Handle, 5);
                return WinApi.SetControlText((int)CameraPMP_EditControls.VFAngle, parentHandle, valueStr);
            }
            else
            {
                throw new SWAPIException($"Unrecognized handle.");
            }
        }

        /// <summary>
        /// Sets the apsect ratio of this camera, which is a ratio of the camera's height to its width.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><see langword="true"/> on successs, otherwise <see langword="false"/>.</returns>
        internal bool SetAspectRatio(double value)
        {
            if (WinApi.IsWindow(Handle))
            {
                nint parentHandle = WinApi.GetWindow(Handle, 5);
                // The ratio is written using the current culture's number format.
                return WinApi.SetComboBoxText((int)CameraPMP_EditControls.AspectRatioComboBox, parentHandle, value.ToString());
            }
            else
            {
                throw new SWAPIException($"Unrecognized handle.");
            }
        }

        /// <summary>
        /// Closes the Camera PMP.
        /// </summary>
        /// <param name="saveOnClose">If <see langword="true"/> the changes will be saved, otherwise they will be discarded.</param>
        public void ClosePMP(bool saveOnClose = false)
        {
            var swModel = _currentCamera._swInstance.GetActiveDocument();

            if (saveOnClose)
            {
                // OkCommand confirms the page, CancelCommand discards the changes.
                swModel.RunCommand(OkCommand, "");
            }
            else
            {
                swModel.RunCommand(CancelCommand, "");
            }
        }

        /// <summary>
        /// Closes the PMP.Releases the handle.
        /// </summary>
        public void Dispose()
        {
            // Dispose cancels the page, so unsaved edits are discarded unless ClosePMP(true) ran
            // first.
            ClosePMP();
            ReleaseHandle();
        }
    }
}
