namespace SW_API
{
    using System;

    /// <summary>
    /// Represents a temporary imported body.
    /// </summary>
    public class BodyTemporary : Body
    {
        /// <summary>
        /// Gets reference to a SolidWorks body.
        /// </summary>
        /// <param name="body">SolidWorks body</param>
        /// <param name="instance"><see cref="SW_API.SldWorks"/> instance, on which this document is loaded</param>
        /// <exception cref="Exception"></exception>
        internal BodyTemporary(SolidWorks.Interop.sldworks.Body2 body, SldWorks instance) : base(body, instance)
        {
            // Only temporary bodies support display, hide and transform calls, so other bodies are
            // rejected at construction.
            if (!body.IsTemporaryBody()) { throw new Exception("The given body is not temporary"); }
        }

        /// <summary>
        /// Gets or sets whether display of this body is disabled/suppressed.
        /// </summary>
        public bool DisableDisplay
        {
            get { return _body.DisableDisplay; }
            set { _body.DisableDisplay = value; }
        }

        /// <summary>
        /// Hides the temporary body visible in the specified part doc.
        /// </summary>
        /// <param name="partComp"><see cref="Component">Component</see> where the body is visible.</param>
        public void Hide(Component partComp)
        {
            _body.Hide(partComp._component);
        }

        /// <summary>
        /// Hides the temporary body visible in the specified part doc.
        /// </summary>
        /// <param name="partDoc"><see cref="PartDocument">PartDocument</see> where the body is visible.</param>
        public void Hide(PartDocument partDoc)
        {
            _body.Hide(partDoc._modelDoc);
        }

        /// <summary>
        /// Disposes the body as well as hides and deletes it.
        /// </summary>
        /// <param name="partDoc"><see cref="PartDocument">PartDocument</see> where this body is visible</param>
        public void DisposeFinal(PartDocument partDoc)
        {
            // Display is disabled and the body hidden before selection, so the body is not drawn
            // while it is being deleted.
            DisableDisplay = true;
            Hide(partDoc);
            // Selection notifications are suspended around the select and delete, and resumed even
            // when selection fails.
            partDoc.SelectionManager.Suspend();
            if (Select(false, partDoc.SelectionManager.CreateSelectData()))
                partDoc.DeleteSelection(true, false);
            partDoc.SelectionManager.Resume();
            // The body was deleted through the document, so the wrapper must not release the
            // native object again.
            ComObjectReleaseMode = ReleaseMode.RM_NONE;
            Dispose();
        }

        /// <summary>
        /// Dispose the body as well as hides and deletes it.
        /// </summary>
        /// <param name="partComp"><see cref="Component">Component</see> where this body is visible.</param>
        public void DisposeFinal(Component partComp)
        {
            DisableDisplay = true;
            Hide(partComp);
            // With no document selection step here, the final release is what frees the temporary
            // body.
            ComObjectReleaseMode = ReleaseMode.RM_FINAL_RELEASE;
            Dispose();
        }

        /// <summary>
        /// Displays the temporary body in the specified part document.
        /// </summary>
        /// <param name="partComp"><see cref="Component">Component</see> where body is displayed.</param>
        /// <param name="color">.Color of the body</param>
        /// <param name="selectable"><see langword="true"/> if the temporary body is selectable, otherwise <see langword="false"/></param>
        /// <returns><see langword="true"/> if the temporary body is successfully displayed, otherwise <see langword="false"/></returns>
        public int Display(Component partComp, int color, bool selectable)
        {
            // Display3 takes the selectable flag as an integer, 1 or 0.
            int selectable1 = selectable ? 1 : 0;
            return this._body.Display3(partComp._component, color, selectable1);
        }

        /// <summary>
        /// Displays the temporary body in the specified part document.
        /// </summary>
        /// <param name="partDoc"><see cref="PartDocument">PartDocument</see> where body is displayed.</param>
        /// <param name="color">.Color of the body</param>
        /// <param name="selectable"><see langword="true"/> if the temporary body is selectable, otherwise <see langword="false"/></param>
        /// <returns><see langword="true"/> if the temporary body is successfully displayed, otherwise <see langword="false"/></returns>
        public int Display(PartDocument partDoc, int color, bool selectable)
        {
            int selectable1 = selectable ? 1 : 0;
            return this._body.Display3(partDoc._partDoc, color, selectable1);
        }

        /// <summary>
        /// Displays the body wireframe in the speified part document using the XOR method.
        /// </summary>
        /// <param name="partDoc"><see cref="PartDocument">PartDocument</see> where this body is to be displayed.</param>
        /// <param name="color">Color of the wireframe <see langword="body"/></param>
        public void DisplayWireFrameXOR(PartDocument partDoc, int color)
        {
            _body.DisplayWireFrameXOR(partDoc._partDoc, color);
        }

        /// <summary>
        /// Displays the body wireframe in the speified part document using the XOR method.
        /// </summary>
        /// <param name="partComp"><see cref="Component">Component</see> where this body is to be displayed.</param>
        /// <param name="color">Color of the wireframe <see langword="body"/></param>
        public void DisplayWireFrameXOR(Component partComp, int color)
        {
            // Nothing is drawn when the component has no part document behind it.
            if (partComp.PartDocument == null) { return; }
            else { _body.DisplayWireFrameXOR(partComp._component, color); }
        }

        /// <summary>
        /// You can only apply the transform to a temporary body, otherwise <see langword="false"/> should be returned.
        /// </summary>
        /// <param name="transform"><see cref="MathTransform">MathTransform</see> object to be applied to the body.
        /// It may be <see langword="null"/>.</param>
        /// <returns><see langword="true"/> if the transform is successfully applied to a temporary body, otherwise <see langword="false"/></returns>
        public bool ApplyTransform(MathTransform transform)
        {
            // A null transform is passed through as null to the native call.
            return _body.ApplyTransform(transform == null ? null : transform._mathTransform);
        }

    }
}
