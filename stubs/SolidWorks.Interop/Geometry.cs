// Stands in for the CAD host's geometry (SolidWorks.Interop.sldworks): entities that can be selected, bodies
// (name, visible, solid or sheet, box, material per configuration, faces, edges, vertices with coordinates), components, and the math
// utility's points, vectors and transforms (computed for real). There is no geometry kernel: faces are planar
// polygons (a box body can be given its six), and a ray selects the faces its line crosses.
using System;
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
    public partial class Entity
    {
        /// <summary>The document the entity belongs to.</summary>
        public ModelDoc2 Document { get; set; }
        internal virtual swSelectType_e SelectType => swSelectType_e.swSelNOTHING;

        /// <summary>The entity type, as the host's select-type number.</summary>
        public new int GetType() => (int)SelectType;
        public string ModelName { get; set; }
        public bool IsSafe { get; set; } = true;

        /// <summary>
        /// The callout argument is ignored in this stub; the selection is just added to the
        /// document's selection manager with the mark from the SelectData.
        /// </summary>
        public bool Select4(bool append, SelectData data, bool callout = false) => Document?.SelectionManager.Add(this, append, data?.Mark ?? 0) ?? false;
        public bool DeSelect() => Document?.SelectionManager.Remove(this) ?? false;
        public virtual object GetComponent() => null;
    }

    public partial class ModelDoc2
    {
        /// <summary>
        /// Selects the faces of the part's bodies that the ray's line passes through (x, y, z, then the direction),
        /// nearest to its point first.
        /// </summary>
        public bool MultiSelectByRay(double[] rayData, int type, bool append)
        {
            if (!append)
                SelectionManager.Clear();
            if (type != (int)swSelectType_e.swSelFACES || !(this is PartDoc part))
                return false;
            var hits = new List<(Face2 Face, double Distance)>();
            foreach (var face in part.Bodies.SelectMany(b => b.Faces))
            {
                double[] c = face.Centre(), n = face.Normal;
                double along = Enumerable.Range(0, 3).Sum(j => rayData[3 + j] * n[j]);
                if (Math.Abs(along) < 1e-12)
                    continue;
                double t = Enumerable.Range(0, 3).Sum(j => (c[j] - rayData[j]) * n[j]) / along;
                // A hit counts when the crossing point lies in the box of the face's corners, not
                // inside its true outline as in SolidWorks. The two agree for the axis-aligned
                // faces AddBoxFaces makes.
                if (face.Holds(Enumerable.Range(0, 3).Select(j => rayData[j] + t * rayData[3 + j]).ToArray()))
                    hits.Add((face, Math.Abs(t)));
            }
            foreach (var hit in hits.OrderBy(h => h.Distance))
                SelectionManager.Add(hit.Face, true, 0);
            return hits.Count > 0;
        }
    }

    public partial class IParameter
    {
        public new int GetType() => 0;
    }

    public partial class Face { internal override swSelectType_e SelectType => swSelectType_e.swSelFACES; }

    public partial class Face2
    {
        public Body2 Body { get; set; }
        public List<Edge> Edges { get; } = new List<Edge>();
        public double Area { get; set; }
        public dynamic GetBody() => Body;
        public object GetEdges() => Edges.Cast<object>().ToArray();
        /// <summary>
        /// Returns whatever Area was set; nothing is computed from the edges, so faces from
        /// AddBoxFaces give 0. SolidWorks computes the area from the face geometry.
        /// </summary>
        public double GetArea() => Area;

        /// <summary>The ends of its edges; a face without edges spans its body's box.</summary>
        internal IEnumerable<double[]> Points() => Edges.Count > 0 ? Edges.SelectMany(e => new[] { e.Start.Point, e.End.Point })
            : Body?.Box == null ? new double[0][] : new[] { Body.Box.Take(3).ToArray(), Body.Box.Skip(3).ToArray() };

        public bool IsSame(Face2 face) => ReferenceEquals(this, face);

        /// <summary>The face's corners in loop order: where each edge meets the next (faces are planar polygons).</summary>
        internal List<double[]> Corners() => Edges.Select((e, k) => { var n = Edges[(k + 1) % Edges.Count]; return (e.End == n.Start || e.End == n.End ? e.End : e.Start).Point; }).ToList();
        internal double[] Centre() => Enumerable.Range(0, 3).Select(j => Corners().Average(c => c[j])).ToArray();

        /// <summary>The parameters run from 0 to 1 over the four corners (see Surface.Evaluate).</summary>
        public dynamic GetUVBounds() => new double[] { 0, 1, 0, 1 };
        public Surface GetSurface() => new Surface { Face = this };

        /// <summary>The point given, dropped onto the face's plane.</summary>
        public object GetClosestPointOn(double x, double y, double z)
        {
            // The point is projected onto the face's infinite plane through its centre, with no
            // clamping to the face's edges. SolidWorks returns a point on the face itself.
            double[] c = Centre(), n = Normal, p = { x, y, z };
            double d = Enumerable.Range(0, 3).Sum(j => (p[j] - c[j]) * n[j]);
            return Enumerable.Range(0, 3).Select(j => p[j] - d * n[j]).ToArray();
        }

        /// <summary>Whether a point lies within the box of the face's corners.</summary>
        internal bool Holds(double[] p) => Enumerable.Range(0, 3).All(j => p[j] >= Corners().Min(c => c[j]) - 1e-9 && p[j] <= Corners().Max(c => c[j]) + 1e-9);
    }

    /// <summary>The plane of a four-sided face.</summary>
    public partial class Surface
    {
        internal Face2 Face;

        /// <summary>The point at u, v between the face's corners (0, 0 the first, 1, 0 the second...) then the face normal.</summary>
        public object Evaluate(double u, double v, int uDerivatives, int vDerivatives)
        {
            // uDerivatives and vDerivatives are ignored in this stub. The result is always the
            // point followed by the face normal, with no derivative vectors, and the first four
            // corners are assumed to exist.
            var c = Face.Corners();
            var r = Enumerable.Range(0, 3).Select(j => (1 - u) * (1 - v) * c[0][j] + u * (1 - v) * c[1][j] + u * v * c[2][j] + (1 - u) * v * c[3][j]).ToList();
            r.AddRange((double[])Face.Normal);
            return r.ToArray();
        }
    }

    public partial class Edge
    {
        internal override swSelectType_e SelectType => swSelectType_e.swSelEDGES;
        public Vertex Start { get; set; }
        public Vertex End { get; set; }
        public object GetStartVertex() => Start;
        public object GetEndVertex() => End;

        /// <summary>The faces of the part's bodies that hold the edge, null where there is none.</summary>
        public dynamic GetTwoAdjacentFaces2() => ((Document as PartDoc)?.Bodies ?? new List<Body2>()).SelectMany(b => b.Faces).Where(f => f.Edges.Contains(this))
            .Cast<object>().Concat(new object[2]).Take(2).ToArray();

        /// <summary>A straight edge, its curve parameter running over its length: start, end, then the parameters at [6] and [7].</summary>
        public Curve GetCurve() => new Curve();
        public object GetCurveParams2() => Start.Point.Concat(End.Point).Concat(new[] { 0, Math.Sqrt(Enumerable.Range(0, 3).Sum(j => Math.Pow(End.Point[j] - Start.Point[j], 2))), 0, 0, 0 }).ToArray();
    }

    public partial class Curve
    {
        /// <summary>
        /// SolidWorks measures along the curve between the two parameters. Here it is only their
        /// difference, which equals the length only because GetCurveParams2 gives parameters
        /// running from 0 to the edge length.
        /// </summary>
        public double GetLength3(double start, double end) => end - start;
    }

    public partial class Vertex
    {
        internal override swSelectType_e SelectType => swSelectType_e.swSelVERTICES;
        public double[] Point { get; set; } = new double[3];
        public object GetPoint() => Point;
    }

    public partial class IBody2
    {
        internal override swSelectType_e SelectType => IsSolid ? swSelectType_e.swSelSOLIDBODIES : swSelectType_e.swSelSURFACEBODIES;
        public bool IsSolid { get; set; } = true;

        /// <summary>0 solid, 1 sheet (the host's body types).</summary>
        public new int GetType() => (int)(IsSolid ? swBodyType_e.swSolidBody : swBodyType_e.swSheetBody);
    }

    public partial class Body2
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>x, y, z of the low corner, then of the high corner.</summary>
        public double[] Box { get; set; }
        public List<Face2> Faces { get; } = new List<Face2>();
        /// <summary>The features that made the body (e.g. its "SheetMetal" and "FlatPattern" features).</summary>
        public List<Feature> Features { get; } = new List<Feature>();

        public object GetFeatures() => Features.Cast<object>().ToArray();
        public bool Select2(bool append, SelectData data) => Select4(append, data);
        public dynamic GetBodyBox() => Box == null ? null : (double[])Box.Clone();
        public object GetFaces() => Faces.Cast<object>().ToArray();
        public object GetEdges() => Faces.SelectMany(f => f.Edges).Distinct().Cast<object>().ToArray();
        public object GetVertices() => Faces.SelectMany(f => f.Edges).SelectMany(e => new[] { e.Start, e.End }).Where(v => v != null).Distinct().Cast<object>().ToArray();
        public bool HideBody(bool hide) { Visible = !hide; return true; }

        readonly Dictionary<string, (string Name, string Database)> _materials = new Dictionary<string, (string, string)>();

        /// <summary>The body's material in a configuration (else the one set for every configuration, else none).</summary>
        public dynamic GetMaterialPropertyName(string configName, out string databaseName)
        {
            _materials.TryGetValue(configName ?? "", out var m);
            if (m.Name == null && !string.IsNullOrEmpty(configName))
                _materials.TryGetValue("", out m);
            databaseName = m.Database ?? "";
            return m.Name ?? "";
        }

        /// <summary>The database is named by its file without the .sldmat extension; an empty configuration name sets every configuration.</summary>
        public void SetMaterialProperty(string configName, string fileName, string materialName)
        {
            _materials[configName ?? ""] = (materialName, System.IO.Path.GetExtension(fileName ?? "") == ".sldmat" ? System.IO.Path.ChangeExtension(fileName, null) : fileName);
        }

        /// <summary>The box around the points (null for none).</summary>
        internal static double[] BoxAround(IEnumerable<double[]> points)
        {
            var p = points.ToList();
            return p.Count == 0 ? null : Enumerable.Range(0, 6).Select(k => k < 3 ? p.Min(q => q[k]) : p.Max(q => q[k - 3])).ToArray();
        }

        /// <summary>Gives the body the six faces of its box: outward normals, each edge and corner shared by the faces that meet there.</summary>
        public void AddBoxFaces()
        {
            // Corner i: bit 0 high x, bit 1 high y, bit 2 high z; each face lists its corners in loop order.
            var corners = Enumerable.Range(0, 8).Select(i => new Vertex { Document = Document, Point = new[] { Box[(i & 1) * 3], Box[1 + (i >> 1 & 1) * 3], Box[2 + (i >> 2 & 1) * 3] } }).ToArray();
            var edges = new Dictionary<(int, int), Edge>();
            Edge E(int a, int b) => edges.TryGetValue((Math.Min(a, b), Math.Max(a, b)), out var e) ? e : edges[(Math.Min(a, b), Math.Max(a, b))] = new Edge { Document = Document, Start = corners[Math.Min(a, b)], End = corners[Math.Max(a, b)] };
            foreach (var (normal, loop) in new[] { (new double[] { -1, 0, 0 }, new[] { 0, 2, 6, 4 }), (new double[] { 1, 0, 0 }, new[] { 1, 5, 7, 3 }), (new double[] { 0, -1, 0 }, new[] { 0, 4, 5, 1 }),
                (new double[] { 0, 1, 0 }, new[] { 2, 3, 7, 6 }), (new double[] { 0, 0, -1 }, new[] { 0, 1, 3, 2 }), (new double[] { 0, 0, 1 }, new[] { 4, 6, 7, 5 }) })
            {
                var face = new Face2 { Document = Document, Body = this, Normal = normal };
                face.Edges.AddRange(loop.Select((c, k) => E(c, loop[(k + 1) % 4])));
                Faces.Add(face);
            }
        }

        /// <summary>The box's volume and its faces' area: centre x, y, z, volume, area, mass (density given).</summary>
        public object GetMassProperties(double density)
        {
            var b = Box ?? new double[6];
            double dx = b[3] - b[0], dy = b[4] - b[1], dz = b[5] - b[2];
            double volume = IsSolid ? dx * dy * dz : 0;
            // The values come from the box, not the body's geometry, and the array stops at mass.
            // SolidWorks also returns moments of inertia after the mass.
            return new[] { (b[0] + b[3]) / 2, (b[1] + b[4]) / 2, (b[2] + b[5]) / 2, volume, IsSolid ? 2 * (dx * dy + dy * dz + dz * dx) : Faces.Sum(f => f.Area), volume * density };
        }
    }

    public partial class Component
    {
        internal override swSelectType_e SelectType => swSelectType_e.swSelCOMPONENTS;
    }

    /// <summary>A component: the document it places, in a referenced configuration, with its children.</summary>
    public partial class Component2
    {
        internal string BaseName;
        internal ModelDoc2 ModelDoc;
        internal string Path = "";

        public string Name2 { get; set; }
        public string ReferencedConfiguration { get; set; }
        public bool Fixed { get; set; }
        public bool Suppressed { get; set; }
        /// <summary>1 visible, 0 hidden.</summary>
        public int Visible { get; set; } = (int)swComponentVisibilityState_e.swComponentVisible;
        public Component2 Parent { get; internal set; }
        public List<Component2> Children { get; } = new List<Component2>();

        public string GetPathName() => Path;
        public dynamic GetModelDoc2() => ModelDoc;
        public object GetChildren() => Children.Cast<object>().ToArray();
        public dynamic GetParent() => Parent;
        public bool IsFixed() => Fixed;
        public bool IsSuppressed() => Suppressed;
        public int GetSuppression() => (int)(Suppressed ? swComponentSuppressionState_e.swComponentSuppressed : swComponentSuppressionState_e.swComponentFullyResolved);
        public int SetSuppression2(int state) { Suppressed = state == (int)swComponentSuppressionState_e.swComponentSuppressed; return 1; }
        /// <summary>
        /// The ID is the 1-based position in this assembly's GetComponents(false) list, or 0
        /// outside an assembly. It therefore changes when that list changes, unlike the persistent
        /// component ID SolidWorks gives.
        /// </summary>
        public int GetID() => (Document as AssemblyDoc) == null ? 0 : Array.IndexOf((object[])((AssemblyDoc)Document).GetComponents(false), this) + 1;
        public override object GetComponent() => this;
        public Feature FirstFeature() => ModelDoc?.FirstFeature();

        public object GetBodies3(int type, out object bodiesInfo)
        {
            // bodiesInfo is always null here. The part's own bodies are returned without regard to
            // the component's placement.
            bodiesInfo = null;
            return (ModelDoc as PartDoc)?.GetBodies2(type, false);
        }
    }

    public partial class MathUtility
    {
        public MathPoint CreatePoint(double[] point) => new MathPoint { ArrayData = (double[])point.Clone() };
        public MathVector CreateVector(double[] vector) => new MathVector { ArrayData = (double[])vector.Clone() };

        /// <summary>16 values: rotation rows 0-8, translation 9-11, scale 12.</summary>
        public MathTransform CreateTransform(double[] transform) => new MathTransform { ArrayData = (double[])transform.Clone() };
    }

    public partial class MathPoint
    {
        public dynamic ArrayData { get; set; } = new double[3];

        public MathPoint MultiplyTransform(MathTransform transform)
        {
            double[] p = ArrayData, t = transform.ArrayData;
            var r = new double[3];
            for (int j = 0; j < 3; j++)
                r[j] = (p[0] * t[j] + p[1] * t[3 + j] + p[2] * t[6 + j]) * t[12] + t[9 + j];
            return new MathPoint { ArrayData = r };
        }
    }

    public partial class MathVector
    {
        public dynamic ArrayData { get; set; } = new double[3];
    }

    public partial class MathTransform
    {
        public dynamic ArrayData { get; set; } = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0 };

        /// <summary>This transform followed by the other.</summary>
        public dynamic Multiply(MathTransform other)
        {
            double[] a = ArrayData, b = other.ArrayData;
            var r = new double[16];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i * 3 + j] = a[i * 3] * b[j] + a[i * 3 + 1] * b[3 + j] + a[i * 3 + 2] * b[6 + j];
            for (int j = 0; j < 3; j++)
                r[9 + j] = (a[9] * b[j] + a[10] * b[3 + j] + a[11] * b[6 + j]) * b[12] + b[9 + j];
            r[12] = a[12] * b[12];
            return new MathTransform { ArrayData = r };
        }

        /// <summary>The inverse of a rotation with scale and translation.</summary>
        public MathTransform Inverse()
        {
            double[] a = ArrayData;
            var r = new double[16];
            double s = a[12] == 0 ? 1 : 1 / a[12];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i * 3 + j] = a[j * 3 + i];
            for (int j = 0; j < 3; j++)
                r[9 + j] = -(a[9] * r[j] + a[10] * r[3 + j] + a[11] * r[6 + j]) * s;
            r[12] = s;
            return new MathTransform { ArrayData = r };
        }
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class Body2 : IBody2
    {
        public bool ApplyTransform(MathTransform p0) => default;
        public dynamic Copy2(bool preserveFaceIDs) => default;
        public bool DisableDisplay { get; set; }
        public int Display3(object _component, int color, int selectable1) => default;
        public void DisplayWireFrameXOR(object _partDoc, int color) { }
        public Body2 ExtendSurface(object edgesToExtend, bool extendLinear, int endCondition, double dist, Vertex vertex, Face face) => default;
        public bool GetCoincidenceTransform2(Body2 _body, out MathTransform transform) { transform = default; return default; }
        /// <summary>
        /// Always 0 in this stub, even when Faces holds faces; SolidWorks returns the body's face
        /// count.
        /// </summary>
        public int GetFaceCount() => default;
        public int GetFeatureCount() => default;
        public dynamic GetFirstFace() => default;
        public string GetSelectionId() => default;
        public dynamic GetTexture(string configName) => default;
        public bool HasMaterialPropertyValues() => default;
        public void Hide(object _component) { }
        /// <summary>
        /// Always false in this stub, even for a body whose Features include a sheet-metal feature.
        /// </summary>
        public bool IsSheetMetal() => default;
        public bool IsTemporaryBody() => default;
        public double[] MaterialPropertyValues2 { get; set; }
        public void Save(object stream) { }
        public bool SetTexture(string configName, Texture _texture) => default;
    }
    public partial class BSurfParamData
    {
        public int ControlPointColumnCount { get; set; }
        public int ControlPointRowCount { get; set; }
        public object GetControlPoints(int j, int i) => default;
        public dynamic UKnots { get; set; }
        public dynamic VKnots { get; set; }
    }
    public partial class Component : Entity
    {
    }
    public partial class Component2 : Component
    {
        public string ComponentReference { get; set; }
        public dynamic FeatureByName(string featureName) => default;
        public dynamic GetBody() => default;
        public object GetBox(bool p0, bool p1) => default;
        public object GetCorresponding(object p0) => default;
        public object GetCorrespondingEntity(object input) => default;
        public dynamic GetDecals() => default;
        public object GetMates() => default;
        public dynamic GetReferencedDisplayStates(int p0, string[] assemblyDisplayStateNames) => default;
        public object GetRenderMaterials2(int p0, object p1) => default;
        public int GetRenderMaterialsCount2(int p0, string p1) => default;
        public string GetSelectByIDString() => default;
        public int GetSuppression2() => default;
        public bool HasMaterialPropertyValues() => default;
        /// <summary>
        /// Always false in this stub, even when Visible is set to hidden.
        /// </summary>
        public bool IsHidden(bool considerSuppressed) => default;
        public string ReferencedDisplayState2 { get; set; }
        public dynamic Transform2 { get; set; }
    }
    public partial class Curve
    {
        public double[] CircleParams { get; set; }
        public bool IsCircle() => default;
    }
    public partial class Edge : Entity
    {
        public dynamic GetBody() => default;
    }
    public partial class Entity
    {
        public dynamic FindAttribute(AttributeDef _attributeDef, int whichOne) => default;
    }
    public partial class Face : Entity
    {
    }
    public partial class Face2 : Face
    {
        public int AddPropertyExtension(string value) => default;
        public dynamic GetAllDecalProperties() => default;
        public dynamic GetBox() => default;
        public int GetDecalsCount() => default;
        public int GetFaceId() => default;
        public object GetFeature() => default;
        public int GetFeatureId() => default;
        public int GetLoopCount() => default;
        public dynamic GetLoops() => default;
        public object GetPropertyExtension(int idMinusOne) => default;
        public object GetTessNorms() => default;
        public object GetTessTextures() => default;
        public int GetTessTriangleCount() => default;
        public int GetTrackingIDsCount(int cookie) => default;
        public object GetTessTriangles(bool convert = default) => default;
        public object GetTessTriStripEdges() => default;
        public object GetTessTriStripNorms() => default;
        public object GetTessTriStrips(bool convert) => default;
        public dynamic GetTexture(string configurationName) => default;
        public bool HasMaterialPropertyValues() => default;
        public void Highlight(bool enable) { }
        public void IGetDecalProperties(Decal p0, ref FaceDecalProperties decalProperties) { }
        public string MaterialIdName { get; set; }
        public double[] MaterialPropertyValues { get; set; }
        public string MaterialUserName { get; set; }
        public dynamic Normal { get; set; }
        public double[] ReverseEvaluate(double x, double y, double z) => default;
    }
    public partial class IBody2 : Entity
    {
    }
    public partial class Loop2
    {
        public dynamic GetEdges() => default;
        public Loop2 GetNext() => default;
    }
    public partial class MathPoint
    {
    }
    public partial class MathTransform
    {
    }
    public partial class MathUtility
    {
        public dynamic CreateTransformRotateAxis(MathPoint o1, MathVector o2, double angle) => default;
    }
    public partial class MathVector
    {
    }
    public partial class Surface
    {
        public object CreateTrimmedSheet5(object trimSheetList, bool p1, double p2) => default;
        public object GetBSurfParams3(bool p0, bool p1, SurfaceParameterizationData myParamData, double p3, out bool outIsRational) { outIsRational = default; return default; }
        public object Parameterization2() => default;
    }
    public partial class SurfaceParameterizationData
    {
        public object UProperties { get; set; }
        public object VProperties { get; set; }
    }
    public partial class Vertex : Entity
    {
    }
}
