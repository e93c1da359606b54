/*
 * Wraps a SolidWorks interop Body2 COM object and exposes its properties and operations as managed
 * members. Interop objects it returns, such as faces, edges, features, textures, transforms and
 * attributes, are wrapped in the library's own types along with the shared SldWorks instance.
 * Interop arrays arrive as object[]; they are filtered and wrapped, and a null array gives an
 * empty list. Setting a material selects the body, applies the material, deselects it and reads
 * the result back to confirm it. Saving and loading run a FileStream through ManagedIStream,
 * pairing Body2.Save with the modeler's Restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SW_API.Helpers;
using Vector3 = SystemEx.Vector3;
using Microsoft.Extensions.Logging;

namespace SW_API
{
    public class Body : SWComObject
    {
        /// <summary>
        /// Passed on to every wrapper created here so those wrappers can make further calls, and
        /// used by Equals for its IsSame comparison.
        /// </summary>
        private SldWorks _swInstance;

        /// <summary>
        /// The cast gives null if the base COM object is not a Body2. Equals and GetHashCode check
        /// for that null; the other members dereference it directly.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Body2 _body => base.ComObject as SolidWorks.Interop.sldworks.Body2;

        /// <summary>
        /// Internal, so only library code can wrap a raw interop body. The RM_RELEASE mode is
        /// handed to the base class.
        /// </summary>
        internal Body(SolidWorks.Interop.sldworks.Body2 body, SldWorks instance) : base(body, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _swInstance = instance;
        }

        public string Name
        {
            get => _body.Name;
            set => _body.Name = value;
        }

        public bool Visible
        {
            get => _body.Visible;
        }

        /// <summary>
        /// Get the type from solidworks interop.
        /// https://help.solidworks.com/2017/english/api/sldworksapi/solidworks.interop.sldworks~solidworks.interop.sldworks.ibody2~gettype.html
        /// </summary>
        public int Type => ((SolidWorks.Interop.sldworks.IBody2)_body).GetType();

        public string SelectByIdTypeString
        {
            get
            {
                // The raw integer type is cast to BodyType. Any value not listed below falls to
                // the default case and yields an empty string.
                BodyType currentBodyType = (BodyType)(((SolidWorks.Interop.sldworks.IBody2)_body).GetType());
                switch (currentBodyType)
                {
                    case BodyType.SolidBody:
                        return "SOLIDBODY";
                    case BodyType.GraphicsBody:
                        return "MESH BODY FEATURE";
                    case BodyType.MeshBody:
                        return "MSOLIDBODY";
                    case BodyType.SheetBody:
                        return "SURFACEBODY";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Returns the raw interop body, so callers can reach members this wrapper does not expose.
        /// </summary>
        public object asNativeObject()
        {
            return _body;
        }

        public void HideBody(bool hide)
        {
            _body.HideBody(hide);
        }

        public bool SetTexture(string configName, Texture textureIn)
        {
            return _body.SetTexture(configName, textureIn._texture);
        }

        public Texture GetTexture(string configName)
        {
            var texture = _body.GetTexture(configName);
            // A configuration with no texture returns null instead of a wrapper around null.
            if (texture == null)
            {
                return null;
            }

            return new Texture(texture);
        }

        public MathTransform GetCoincidenceTransform2(Body body)
        {
            SolidWorks.Interop.sldworks.MathTransform transform;
            // The out transform is wrapped only when the call reports success; otherwise the
            // caller gets null.
            if (_body.GetCoincidenceTransform2(body._body, out transform))
            {
                return new MathTransform(transform, _swInstance);
            }
            return null;
        }

        public bool HasMaterial
        {
            get
            {
                return _body.HasMaterialPropertyValues();
            }
        }

        public Attribute FindAttribute(AttributeDef attributeDef, int whichOne)
        {
            var att = _body.FindAttribute(attributeDef._attributeDef, whichOne);
            if (att == null)
            {
                return null;
            }

            return new Attribute(att, _swInstance);
        }

        public BodyTemporary Copy(bool preserveFaceIDs = false)
        {
            // A null result from Copy2 is passed back as null. A successful copy is wrapped as
            // BodyTemporary, not as Body.
            var BodyObject = _body.Copy2(preserveFaceIDs);
            if (BodyObject == null)
            {
                return null;
            }

            return new BodyTemporary(BodyObject, _swInstance);
        }

        public Body ExtendSurface(object EdgesToExtend, bool ExtendLinear, int EndCondition, double Dist, Vertex PUpToVtx, Face PUpToFace)
        {
            // Missing up-to vertex or face arguments are passed to the interop call as null.
            var vertex = PUpToVtx == null ? null : PUpToVtx._vertex;
            var face = PUpToFace == null ? null : PUpToFace._face as SolidWorks.Interop.sldworks.Face;
            return new Body(_body.ExtendSurface(EdgesToExtend, ExtendLinear, EndCondition, Dist, vertex, face), _swInstance);
        }

        public List<Edge> GetEdges()
        {
            var list = new List<Edge>();

            var edges = _body.GetEdges() as object[];
            if (edges == null)
            {
                return list;
            }

            // Walks the array from its end, so the list is in reverse interop order; for example
            // [e0, e1, e2] becomes [e2, e1, e0]. Entries that are not Edge objects are skipped.
            for (int i = edges.Length - 1; i >= 0; i--)
            {
                var edge = edges[i] as SolidWorks.Interop.sldworks.Edge;
                if (edge == null)
                {
                    continue;
                }
                list.Add(new Edge(edge, _swInstance));
            }

            return list;
        }

        public Face GetFirstFace()
        {
            // Checks the face count first so an empty body returns null instead of wrapping a
            // missing first face.
            if (_body.GetFaceCount() == 0)
            {
                return null;
            }

            return new Face(_body.GetFirstFace(), _swInstance);

        }

        public List<Face> GetFaces()
        {
            // The SW_GetFaces helper supplies the interop faces, and each one is wrapped in order.
            return _body.SW_GetFaces().Select(s => new Face(s, _swInstance)).ToList();
        }

        public List<Face> GetFeatureFaces(Feature feature)
        {
            var list = new List<Face>();

            var faces = (_body.GetFaces() as object[]);
            if (faces == null)
            {
                return list;
            }
            // Iterates in reverse, like GetEdges. A face is kept only when its feature ID equals
            // the given feature's ID; for example, faces with IDs 3, 7, 3 and feature ID 3 return
            // two faces.
            for (int i = faces.Length - 1; i >= 0; i--)
            {
                var face = faces[i] as SolidWorks.Interop.sldworks.Face2;
                if (face == null || face.GetFeatureId() != feature.ID)
                {
                    continue;
                }
                list.Add(new Face(face, _swInstance));
            }
            return list;
        }

        public string SelectionId
        {
            get
            {
                return _body.GetSelectionId();
            }
        }

        public List<Feature> GetFeatures()
        {
            var get_value = _body.GetFeatures();
            var featureArray = get_value as object[];
            if (featureArray == null)
            {
                return new List<Feature>();
            }
            // Every element is wrapped in array order with RM_RELEASE mode, without the type
            // filtering that GetFeaturesWithFacesRec applies.
            var retVal = featureArray.Select(f => new Feature(f as SolidWorks.Interop.sldworks.Feature, _swInstance, SWComObject.ReleaseMode.RM_RELEASE)).ToList();
            return retVal;
        }

        /// <summary>
        /// A feature that owns faces is added directly. A face-less feature is replaced by the
        /// result of its GetParentFeaturesWithFacesRec call, so the list holds face-owning features
        /// reached from the body's features.
        /// </summary>
        public List<Feature> GetFeaturesWithFacesRec()
        {
            var list = new List<Feature>();

            var features = (_body.GetFeatures() as object[]);
            if (features == null) { return list; }
            foreach (var featureObject in features)
            {
                var feature = featureObject as SolidWorks.Interop.sldworks.Feature;
                if (feature == null)
                {
                    continue;
                }
                var apiFeature = new Feature(feature, _swInstance, SWComObject.ReleaseMode.RM_RELEASE);
                if (apiFeature.GetFaceCount() > 0)
                {
                    list.Add(apiFeature);
                }
                else
                {
                    var _list = apiFeature.GetParentFeaturesWithFacesRec();
                    list.AddRange(_list);
                }
            }

            return list;
        }

        public int GetFeatureCount()
        {
            return _body.GetFeatureCount();
        }

        public bool IsTemporaryBody
        {
            get
            {
                return _body.IsTemporaryBody();
            }
        }

        public bool IsSheetMetal
        {
            get
            {
                return _body.IsSheetMetal();
            }
        }

        public double[] BodyBox
        {
            get
            {
                // Yields null if the interop result is not a double array.
                return _body.GetBodyBox() as double[];
            }
        }

        public string[] GetMaterialProperty(string configName)
        {
            string databaseName = "";
            // The database name comes back through the out parameter. Both names are returned as a
            // two-element array, material first.
            var materialName = _body.GetMaterialPropertyName(configName, out databaseName);
            return new string[] { materialName, databaseName };
        }

        public bool SetMaterialProperty(string configName, string databaseName, string materialName)
        {
            try
            {
                var fileName = databaseName;
                // Appends ".sldmat" only when a database name is given and its extension is not
                // exactly ".sldmat". For example, "custom" becomes "custom.sldmat", while the
                // case-sensitive comparison turns "steel.SLDMAT" into "steel.SLDMAT.sldmat".
                if (!string.IsNullOrEmpty(databaseName) && !System.IO.Path.GetExtension(databaseName).Equals(".sldmat"))
                {
                    fileName += ".sldmat";
                }

                // The body is selected before the material is applied and deselected afterwards,
                // replacing any existing selection because append is false.
                _body.Select2(false, null);

                _body.SetMaterialProperty(configName, fileName, materialName);

                _body.DeSelect();

                // The read-back is compared with databaseName as passed, not with the extended
                // fileName. Any exception, including one from the read-back, is rethrown as
                // SWAPIException.
                var result = GetMaterialProperty(configName);
                return result[0].Equals(materialName) && result[1].Equals(databaseName);
            }
            catch (Exception e)
            {
                throw new SWAPIException("SetMaterialPRopertyName2 failed.", e);
            }
        }

        public void SetMaterialPropertyValues(params double[] materialProperties)
        {
            // The params array is assigned straight to the interop property with no length check.
            _body.MaterialPropertyValues2 = materialProperties;
        }

        public SW_API.Helpers.MassProperties GetMassProperties(double density)
        {
            // The direct cast throws InvalidCastException if the interop result is not a double
            // array. The body type is passed along with the values.
            var values = ((double[])_body.GetMassProperties(density));
            return new SW_API.Helpers.MassProperties(values, (BodyType)(((SolidWorks.Interop.sldworks.IBody2)_body).GetType()));
        }

        public double GetMappingWidth()
        {
            // Indices 0 to 2 are used as the minimum corner and 3 to 5 as the maximum. The width
            // is the largest absolute extent; for example, box (0,0,0)-(2,5,1) gives D =
            // (-2,-5,-1) and a width of 5.
            var bodyBox = _body.GetBodyBox();
            var min = new Vector3(bodyBox[0], bodyBox[1], bodyBox[2]);
            var max = new Vector3(bodyBox[3], bodyBox[4], bodyBox[5]);
            var D = min - max;
            return Math.Max(Math.Max(Math.Abs(D.X), Math.Abs(D.Y)), Math.Abs(D.Z));
        }
        public Entity AsEntity()
        {
            // Wraps the same interop body as an Entity, with null as the third argument.
            return new Entity(_body, _swInstance, null);
        }

        public void Highlight(bool enable)
        {
            // Highlighting is applied face by face through freshly wrapped faces.
            foreach (var face in GetFaces())
            {
                face.Highlight(enable);
            }
        }

        public bool Select(bool append, SelectData selectData)
        {
            return _body.Select2(append, selectData?._selectData);
        }

        public string GetModelName()
        {
            // The model name is read through the interop Entity interface. If that cast fails, an
            // empty string is returned.
            var entity = _body as SolidWorks.Interop.sldworks.Entity;
            if (entity != null)
            {
                return entity.ModelName;
            }
            return "";
        }

        #region Override: Object

        public override bool Equals(object obj)
        {
            // A non-Body argument has no _body, so otherObj is null. Two null bodies count as
            // equal, exactly one null as unequal, and otherwise SldWorks.IsSame decides.
            var thisObj = _body;
            var otherObj = (obj as Body)?._body;

            if (otherObj == null & thisObj == null)
            {
                return true;
            }
            if (thisObj == null | otherObj == null)
            {
                return false;
            }
            return _swInstance.IsSame(thisObj, otherObj);
        }

        public override int GetHashCode()
        {
            var swBody = _body;
            if (swBody == null)
            {
                return base.GetHashCode();
            }

            // Hashes the body's name, falling back to the object's own hash when no interop body
            // is held.
            return swBody.Name.GetHashCode();
        }
        #endregion

        #region Save and load


        /// <summary>
        /// Save the body to a stream.
        /// The stream might be passed to <see cref="Modeler.Restore(System.Runtime.InteropServices.ComTypes.IStream)"/>.
        /// See https://help.solidworks.com/2022/English/api/swconst/SolidWorks.Interop.sldworks~SolidWorks.Interop.sldworks.IBody2~Save.html for more documentation.
        /// </summary>
        /// <param name="stream">The stream where the body is saved.</param>
        public void Save(System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            _body.Save(stream);
        }

        /// <summary>
        /// Save the body to the designated file path.
        /// </summary>
        /// <param name="filePath">The file path to save the body to.</param>
        /// <returns>True if the save was successful, false if the file could not be opened.</returns>
        public bool SaveToFile(string filePath)
        {
            System.IO.FileStream fs;
            SW_API.Helpers.ManagedIStream stream;
            try
            {
                // A failure while creating the file or the stream wrapper returns false instead of
                // throwing.
                fs = System.IO.File.Create(filePath);
                stream = new SW_API.Helpers.ManagedIStream(fs);
            }
            catch (Exception)
            {
                return false;
            }

            var pass = false;

            // Save exceptions propagate to the caller once the FileStream is disposed. The result
            // is true only if Save returns normally.
            try
            {
                _body.Save(stream);
                pass = true;
            }
            finally
            {
                // Disposes the FileStream under the ManagedIStream; the stream wrapper itself is
                // not disposed here.
                fs.Dispose();
            }

            return pass;
        }

        /// <summary>
        /// Load the body from the chosen file using the modeler's Restore.
        /// </summary>
        /// <param name="swInstance">SW instance to use for creating a body.</param>
        /// <param name="filePath">Path to file containing a body.</param>
        public static BodyTemporary LoadFromFile(SldWorks swInstance, string filePath)
        {
            // Use the Restore COM object - https://help.solidworks.com/2023/english/api/sldworksapi/solidworks.interop.sldworks_modeler.modeler~restore.html.
            System.IO.FileStream fs;
            SW_API.Helpers.ManagedIStream stream;
            try
            {
                // A failure while opening the file or wrapping the stream returns null.
                fs = System.IO.File.OpenRead(filePath);
                stream = new SW_API.Helpers.ManagedIStream(fs);
            }
            catch (Exception)
            {
                return null;
            }

            BodyTemporary ret;
            try
            {
                // Restore runs on the modeler of the given instance. Its exceptions propagate once
                // the FileStream is disposed.
                var modeler = swInstance.GetModeler();
                ret = modeler.Restore(stream);
            }
            finally
            {
                fs.Dispose();
            }

            return ret;
        }

        #endregion
    }
}
