/*
 * Wraps a SolidWorks Face2 together with an optional SldWorks session and exposes its geometry,
 * tessellation, material, decal and topology queries. Most members forward straight to the COM
 * face. Wrappers it creates (Body, Feature, Edge, Entity) are handed the same session. That
 * session also decides how Equals compares faces, and FaceIndex depends on that comparison through
 * List.IndexOf. Sizes are derived from the face's bounding box, and the center point comes from
 * evaluating the surface at the midpoint of the UV bounds.
 */
using SolidWorks.Interop.sldworks;
using System;
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.swconst;
using SolidWorksTools;
using static SW_API.SWComObject;
using SystemEx;

namespace SW_API
{
    public class Face
    {
        /// <summary>
        /// The COM face every member forwards to. It is null when the object constructor received
        /// something that is not a Face2, so callers must pass a Face2 for any member other than
        /// Equals to work.
        /// </summary>
        internal Face2 _face;
        /// <summary>
        /// Optional session. When it is null, Equals falls back to the face-level IsSame, and any
        /// Body, Feature, Edge or Entity created here also receives null.
        /// </summary>
        SldWorks _swInstance;

        public Face(object face, SldWorks swInstance = null)
        {
            // The as cast turns any non-Face2 argument into null instead of throwing.
            _face = face as Face2;
            _swInstance = swInstance;
        }

        internal Face(Face2 face, SldWorks swInstance)
        {
            _face = face;
            _swInstance = swInstance;
        }

        public int ID { get => _face.GetFaceId(); }
        public string MaterialIdName { get => _face.MaterialIdName; }
        public string MaterialUserName { get => _face.MaterialUserName; }
        public bool HasMaterial { get => _face.HasMaterialPropertyValues(); }
        /// <summary>
        /// The as cast yields null if the returned value is not a double array.
        /// </summary>
        public double[] UVBound { get => _face.GetUVBounds() as double[]; }
        public int LoopCount { get => _face.GetLoopCount(); }


        public double[] GetMaterialPropertyValues()
        {
            return _face.MaterialPropertyValues;
        }

        public float[] GetTessTriStrips(bool convert)
        {
            return _face.GetTessTriStrips(convert) as float[];
        }

        public float[] GetTessTriStripNorms()
        {
            return _face.GetTessTriStripNorms() as float[];
        }

        public long[] GetTessTriStripEdges()
        {
            return _face.GetTessTriStripEdges() as long[];
        }

        public int GetTessTriangleCount()
        {
            return _face.GetTessTriangleCount();
        }

        public float[] GetTessTriangles(bool convert)
        {
            return _face.GetTessTriangles(convert: false) as float[];
        }

        public float[] GetTessNorms()
        {
            return _face.GetTessNorms() as float[];
        }

        public double[] GetTessTextures()
        {
            return _face.GetTessTextures() as double[]; ;
        }

        public Vector3 Normal
        {
            get
            {
                // Each index expression reads the Normal property again, so the COM getter is
                // called three times.
                return new Vector3(
                    _face.Normal[0],
                    _face.Normal[1],
                    _face.Normal[2]
                    );
            }
        }

        public Texture GetTexture(string configurationName)
        {
            // The wrapper is built even when GetTexture returns nothing, so callers must check the
            // Texture's own contents.
            return new Texture(_face.GetTexture(configurationName));
        }

        public bool IsSurface()
        {
            // Any face whose GetSurface result is non-null counts as a surface.
            return _face.GetSurface() != null;
        }

        public object GetSurfaceObject()
        {
            return _face.GetSurface();
        }

        public void Highlight(bool enable)
        {
            _face.Highlight(enable);
        }

        /// <summary>
        /// The count of tracking IDs that the face holds for the given cookie.
        /// </summary>
        public int GetTrackingIDsCount(int cookie)
        {
            return _face.GetTrackingIDsCount(cookie);
        }

        public Body GetBody()
        {
            Body2 body = _face.GetBody() as Body2;
            // A face with no owning body yields null rather than a wrapper around null.
            if (body == null)
                return null;
            return new Body(body, _swInstance);
        }

        public Feature GetFeature()
        {
            SolidWorks.Interop.sldworks.Feature feature = _face.GetFeature() as SolidWorks.Interop.sldworks.Feature;
            if (feature == null) 
                return null;
            return new Feature(feature, _swInstance, ReleaseMode.RM_RELEASE);
        }

        public int FeatureId { get => _face.GetFeatureId(); }      

        public int FaceIndex
        {
            get
            {
                // Get parent body
                Body body = GetBody();
                if (body == null)
                    return -1;
                // The search is narrowed to faces of this body that share this face's feature id.
                // IndexOf then matches through the overridden Equals, so the index is relative to
                // that filtered list, not to all of the body's faces.
                var bodyFaces = body.GetFaces().Where(f => f.FeatureId == this.FeatureId).ToList();
                // IndexOf gives -1 when no face in the filtered list compares equal, the same
                // value as the no-body case.
                int i =  bodyFaces.IndexOf(this);
                return i;
            }
        }

        public Entity AsEntity()
        {
            return new Entity(_face, _swInstance);
        }

        public object AsObject()
        {
            return _face;
        }

        public override bool Equals(object obj)
        {
            // A wrapper holding no COM face compares equal to another null-face wrapper, and also
            // to any object that is not a Face, because face2 is then null.
            object myFace = _face;
            Face face2 = obj as Face;
            object otherFace = face2 != null ? face2._face : null;

            if (otherFace is null && myFace is null)
                return true;

            if (myFace is null || otherFace is null)
                return false;

            // When a session is held, its IsSame does the comparison. Otherwise the face's own
            // IsSame on the two COM faces does.
            return _swInstance?.IsSame(myFace, otherFace) ?? IsSame(face2);
        }

        public override int GetHashCode()
        {
            // Hashing uses only the feature id, so all faces from one feature fall into the same
            // bucket and are told apart by Equals.
            return this._face.GetFeatureId().GetHashCode();
        }

        public bool IsSame(Face other)
        {
            // A missing face on either side is reported as not the same rather than being passed
            // to COM.
            if (other is null || other._face is null)
                return false;

            return _face.IsSame(other._face);
        }



        public int GetDecalCount()
        {
            return _face.GetDecalsCount();
        }
        
        public List<FaceDecalProperties> GetAllDecalProperties()
        {

            List<FaceDecalProperties> decals = new List<FaceDecalProperties>();
            dynamic decal = _face.GetAllDecalProperties();
            // A null result means the face has no decals, and an empty list is returned.
            if (decal == null)
                return decals;
            foreach (var item in decal as System.Collections.IEnumerable)
            {
                // Items that are not FaceDecalProperties are skipped, so the list can be shorter
                // than GetDecalCount.
                SolidWorks.Interop.sldworks.FaceDecalProperties decalProperties = item as SolidWorks.Interop.sldworks.FaceDecalProperties;
                if (decalProperties != null)
                {
                    decals.Add(new FaceDecalProperties(decalProperties));
                }
            }
            return decals;
        }

        public FaceDecalProperties GetDecalProperties(Decal decal)
        {
            // Returns early when the face has no decals, so the COM lookup only runs when at least
            // one decal exists.
            if (_face.GetDecalsCount() == 0)
                return null;
            SolidWorks.Interop.sldworks.FaceDecalProperties decalProperties = null;
            // The COM call fills decalProperties through the ref parameter. It stays null if this
            // decal is not applied to the face.
            _face.IGetDecalProperties(decal.AsSwDecal(), ref decalProperties);
            if (decalProperties != null)
                return new FaceDecalProperties(decalProperties);
            return null;
        }


        public double[] GetBox()
        {
            var box = _face.GetBox();
            if (box == null)
                return null;
            return box;
        }

        public double[] GetDimensions()
        {
            double[] dimensions = new double[3];
            dynamic box = _face.GetBox();

            // The first three box values are read as one corner and the last three as the other.
            // Math.Abs below makes the result the same whichever corner comes first.
            Vector3 maxPoint = new Vector3(box[0], box[1], box[2]);
            Vector3 minPoint = new Vector3(box[3], box[4], box[5]);

            Vector3 diff = maxPoint - minPoint;

            // For corners (0,0,0) and (2,3,1), diff is (-2,-3,-1), and the dimensions become
            // {2,3,1}.
            dimensions[0] = Math.Abs(diff.X);
            dimensions[1] = Math.Abs(diff.Y);
            dimensions[2] = Math.Abs(diff.Z);
            return dimensions;
        }

        public void GetFaceCenterParameters(out Vector3 centerPoint, out Vector3 centerNormal)
        {
            double[] uvBound = this.GetUVBounds();

            // Get the center parameter
            var centerParam = ((uvBound[0] + uvBound[1]) / 2, (uvBound[2] + uvBound[3]) / 2);

            dynamic surface = _face.GetSurface();

            // With zero derivatives requested, the code reads the first three values as the
            // surface point and the next three as its normal.
            var evaluate = surface.Evaluate(centerParam.Item1, centerParam.Item2, 0, 0) as dynamic;

            centerPoint = new Vector3(evaluate[0], evaluate[1], evaluate[2]);
            centerNormal = new Vector3(evaluate[3], evaluate[4], evaluate[5]);
        }

        public double GetMappingWidth()
        {
            dynamic box = _face.GetBox();

            Vector3 maxPoint = new Vector3(box[0], box[1], box[2]);
            Vector3 minPoint = new Vector3(box[3], box[4], box[5]);

            Vector3 diff = maxPoint - minPoint;

            // The mapping width is the largest extent along any axis. For corners (0,0,0) and
            // (2,3,1), it is 3.
            return Math.Max(Math.Max(Math.Abs(diff.X), Math.Abs(diff.Y)), Math.Abs(diff.Z));
        }

        public double[] GetUVBounds()
        {
            // Same data as the UVBound property, but without the cast.
            return _face.GetUVBounds();
        }

        public double[] ReverseEvaluate(double x, double y, double z)
        {
            return _face.ReverseEvaluate(x, y, z);
        }

        public double GetArea()
        {
            return _face.GetArea();
        }

        public void TestUV()
        {
            bool OutIsRational;
            Surface surface = _face.GetSurface() as Surface;

            SurfaceParameterizationData myParamData = surface.Parameterization2() as SurfaceParameterizationData;

            int[] uDir0 = myParamData.UProperties as int[];
            for (int i = 0; i <= uDir0.GetUpperBound(0); i++)
            {
            }
            int[] vDir0 = myParamData.VProperties as int[];
            for (int i = 0; i <= vDir0.GetUpperBound(0); i++)
            {
            }

            BSurfParamData myData2 = surface.GetBSurfParams3(false, false, myParamData, 0.01, out OutIsRational) as BSurfParamData;

            dynamic uknots = myData2.UKnots;

            double[] UKnotsArray = (double[])uknots;
            for (int i = 0; i <= UKnotsArray.GetUpperBound(0); i++)
            {
            }

            dynamic vknots = myData2.VKnots;

            double[] VKnotsArray = (double[])vknots;

            for (int i = 0; i <= VKnotsArray.GetUpperBound(0); i++)
            {
            }

            // Get some control points
            double[] X1Y1 = myData2.GetControlPoints(1, 1) as double[];
            double[] X1Y2 = myData2.GetControlPoints(1, 2) as double[];
            double[] DirU = new double[] {
                  X1Y2[0] - X1Y1[0]
                , X1Y2[1] - X1Y1[1]
                , X1Y2[2] - X1Y1[2]
                };

            double[] X2Y1 = myData2.GetControlPoints(2, 1) as double[];
            double[] X2Y2 = myData2.GetControlPoints(2, 2) as double[];
            double[] DirV = new double[] {
                  X2Y2[0] - X2Y1[0]
                , X2Y2[1] - X2Y1[1]
                , X2Y2[2] - X2Y1[2]
                };

            for (int i = 1; i <= myData2.ControlPointColumnCount; i++)
            {
                for (int j = 1; j <= myData2.ControlPointRowCount; j++)
                {
                    var controlPoints = myData2.GetControlPoints(j, i);
                }
            }

        }

        public void TestLoops()
        {
            dynamic loops = _face.GetLoops();
            foreach (dynamic loop in loops as System.Collections.IEnumerable)
            {
                dynamic edges = (loop as Loop2).GetEdges();
                foreach (dynamic edge in edges as System.Collections.IEnumerable)
                {

                    dynamic curve = (edge as SolidWorks.Interop.sldworks.Edge).GetCurve();
                    bool c = (curve as Curve).IsCircle();

                }
            }
        }


        public List<Edge> GetEdges()
        {
            List<Edge> edges = new List<Edge>();
            dynamic edges_ = _face.GetEdges();
            // Each COM edge is wrapped with the same session as this face, so edges compare and
            // create wrappers the way the face does.
            foreach (dynamic e in edges_ as System.Collections.IEnumerable)
            {
                var edge = e as SolidWorks.Interop.sldworks.Edge;
                edges.Add(new Edge(edge, _swInstance));
            }
            return edges;
        }

        public Vector3 GetClosestPointOn(Vector3 point)
        {
            // Only the first three values of the result are used, as the point on the face closest
            // to the given point.
            Double[] pointOnFace = _face.GetClosestPointOn(point.X, point.Y, point.Z) as double[];
            return new Vector3(pointOnFace[0], pointOnFace[1], pointOnFace[2]);
        }


        public int AddPropertyExtension(string value)
        {
            // Returns the integer that SolidWorks assigns to the stored string.
            return _face.AddPropertyExtension(value);
        }

        public string GetPropertyExtension(int IdMinusOne)
        {
            return (string)_face.GetPropertyExtension(IdMinusOne);
        }
    }

}
