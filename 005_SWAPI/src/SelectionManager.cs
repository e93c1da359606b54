/*
 * Wraps a SolidWorks selection manager for one document and turns selected COM objects into this
 * library's Feature, Face, Body and Component wrappers. Every query goes through the
 * `_selectionManager` cast. Typed getters return null when the selection is not of the expected
 * kind. The owning document supplies the SolidWorks instance that each new wrapper receives, and
 * it decides whether component lookups apply. The select-data factories turn any failure into
 * SWAPIException.
 */
using System;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API {
    public class SelectionManager : SWSelectableObject {
        protected ModelDocument _document;

        /// <summary>
        /// Uses "as", so this is null if the wrapped COM object is not a SelectionMgr, and member
        /// calls would then throw NullReferenceException.
        /// </summary>
        internal SelectionMgr _selectionManager => ComObject as SelectionMgr;

        internal SelectionManager(SelectionMgr selectionManager, ModelDocument document) : base(selectionManager, ReleaseMode.RM_RELEASE) {
            _document = document;
        }

        /// <summary>
        /// Call Resume afterwards to bring back the selection list that was set aside here.
        /// </summary>
        public void Suspend() {
            _selectionManager.SuspendSelectionList();
        }

        public void Resume() {
            _selectionManager.ResumeSelectionList();
        }


        /// <summary>
        /// The default mark of -1 counts selections whatever their mark.
        /// </summary>
        public int GetSelectedObjectCount(int mark = -1) {
            return _selectionManager.GetSelectedObjectCount2(mark);
        }

        /// <summary>
        /// get filter type for the selected object in the selection marks
        /// </summary>
        public int GetSelectedObjectType(int index, int mark = -1) {
            return _selectionManager.GetSelectedObjectType3(index, mark);
        }

        public object GetSelectedObject(int index, int mark) {
            return _selectionManager.GetSelectedObject6(index, mark);
        }

        /// <summary>
        /// return the selected point in 3D space.
        /// </summary>
        public double[] GetSelectionPoint(int index, int mark) {
            // Returns null instead of throwing when the COM call yields something other than a
            // double array.
            return _selectionManager.GetSelectionPoint2(index, mark) as double[];
        }

        public Feature GetSelectedFeature(int index, int mark) {
            if(_selectionManager.GetSelectedObject6(index, mark) is SolidWorks.Interop.sldworks.Feature feature)
                return new Feature(feature, _document.SWInstance, ReleaseMode.RM_RELEASE);
            return null;
        }

        /// <summary>
        /// get the face selected using
        /// </summary>
        public Face GetSelectedFace(int index, int mark = -1) {
            if(_selectionManager.GetSelectedObject6(index, mark) is Face2 face)
                return new Face(face, _document.SWInstance);
            return null;
        }

        /// <summary>
        /// get the body related with the selected objec (SolidBody or Face)
        /// </summary>
        public Body GetSelectedObjectBody(int index, int mark) {
            // Checks the selection against each supported type in turn, and asks each type other
            // than a body for its owning body. Returns null when no type matches or the matched
            // object has no body, so a face on a body returns that body while a selected sketch
            // returns null.
            var obj = _selectionManager.GetSelectedObject6(index, mark);
            if(obj is Body2 body)
                return new Body(body, _document.SWInstance);
            if(obj is Face2 face)
                if(face.GetBody() != null)
                    return new Body(face.GetBody(), _document.SWInstance);
            if(obj is SolidWorks.Interop.sldworks.Feature feature)
                if(feature.GetBody() != null)
                    return new Body(feature.GetBody(), _document.SWInstance);
            if(obj is SolidWorks.Interop.sldworks.Edge edge)
                if(edge.GetBody() != null)
                    return new Body(edge.GetBody(), _document.SWInstance);
            if(obj is Component2 component)
                if(component.GetBody() != null)
                    return new Body(component.GetBody(), _document.SWInstance);
            if(obj is SolidWorks.Interop.sldworks.Attribute attribute)
                if(attribute.GetBody() != null)
                    return new Body(attribute.GetBody(), _document.SWInstance);
            return null;
        }

        public Body GetSelectedBody(int index, int mark) {
            if(_selectionManager.GetSelectedObject6(index, mark) is Body2 body)
                return new Body(body, _document.SWInstance);
            return null;
        }

        /// <summary>
        /// The default index 1 is the first selected item, since selection indices start at 1.
        /// Returns null for non-assembly documents without querying the selection, and returns null
        /// when the selected item belongs to no component.
        /// </summary>
        public Component GetSelectedComponent(int index = 1, int mark = -1) {
            if (!_document.IsAssembly) return null;
            var component = (Component2)_selectionManager.GetSelectedObjectsComponent4(index, mark);
            if (component == null) return null;
            Component tushkano = new Component(component, _document as AssemblyDocument);
            return tushkano;
        }

        public ModelDocument Document => _document;
        public bool EnableContourSelection {
            get {
                return _selectionManager.EnableContourSelection;
            }
            set {
                _selectionManager.EnableContourSelection = value;
            }
        }

        public SelectData CreateSelectData() {
            try {
                return new SelectData(this._selectionManager.CreateSelectData());
            }
            catch(Exception ex) {
                // Wraps any COM failure in one library exception type and keeps the original as
                // the inner exception.
                throw new SWAPIException("CreateSelectData failed!", ex);
            }
        }

        public SelectData CreateSelectDataWithMark(int mark) {
            try {
                SelectData selectData = new SelectData(this._selectionManager.CreateSelectData());
                // The mark is set on the new object before it is returned, and a failure while
                // setting it is also reported as CreateSelectDataWithMark failing.
                selectData.Mark = mark;
                return selectData;
            }
            catch(Exception ex) {
                throw new SWAPIException("CreateSelectDataWithMark failed!", ex);
            }
        }

        public bool GetSelectByIdSpecification(Entity entity, out string selectionString, out string objectType, out int type) {
            // Passes the underlying COM entity rather than the wrapper. On success the out values
            // hold the name string and the type needed to select this entity again by ID.
            var result = this._selectionManager.GetSelectByIdSpecification(entity.AsNativeObject(), out selectionString, out objectType, out type);
            return result;
        }
    }
}
