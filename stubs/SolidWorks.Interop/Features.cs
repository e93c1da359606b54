// Stands in for the CAD host's feature tree (SolidWorks.Interop.sldworks): features with a name, a type name,
// suppression, a definition object and sub-features. A call that makes a feature adds it to the tree. Reference
// planes hold a point and two directions; knit, extend, thicken, extrude and split work on bodies as boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
    public partial class Feature
    {
        internal ModelDoc2 Document;
        internal Feature Owner;

        public string Name { get; set; }
        /// <summary>The feature's type name, e.g. "Extrusion", "ProfileFeature", "FlatPattern".</summary>
        public string TypeName { get; set; }
        public bool Suppressed { get; set; }
        public string Description { get; set; }
        /// <summary>The object GetDefinition hands out (the feature data), if any.</summary>
        public object Definition { get; set; }
        public List<Feature> SubFeatures { get; } = new List<Feature>();
        /// <summary>The faces the feature made (read by the callers that need them).</summary>
        public List<Face2> Faces { get; } = new List<Face2>();

        internal IEnumerable<Feature> AllSubFeatures() => SubFeatures.SelectMany(f => new[] { f }.Concat(f.AllSubFeatures()));

        IList<Feature> Siblings => Owner != null ? Owner.SubFeatures : (IList<Feature>)Document?.Features ?? new List<Feature>();
        Feature After(IList<Feature> list) { int i = list.IndexOf(this); return i >= 0 && i + 1 < list.Count ? list[i + 1] : null; }

        public string GetTypeName2() => TypeName;
        public string GetTypeName() => TypeName;
        public int GetID() => Document == null ? 0 : Document.AllFeatures().ToList().IndexOf(this) + 1;
        public Feature GetNextFeature() => Owner == null ? After(Siblings) : null;
        public Feature GetFirstSubFeature() => SubFeatures.FirstOrDefault();
        public Feature GetNextSubFeature() => Owner != null ? After(Siblings) : null;
        public dynamic GetOwnerFeature() => Owner;
        public dynamic GetDefinition() => Definition;
        public dynamic GetSpecificFeature2() => Definition ?? this;
        public object GetFaces() => Faces.Cast<object>().ToArray();
        public int GetFaceCount() => Faces.Count;
        public bool IsSuppressed() => Suppressed;
        public bool IsSuppressed2(int option, object configurations, out object states) { states = new[] { Suppressed }; return Suppressed; }

        public bool SetSuppression2(int action, int option, object configurations)
        {
            Suppressed = action == (int)swFeatureSuppressionAction_e.swSuppressFeature;
            return true;
        }

        public bool Select2(bool append, int mark)
        {
            Document?.SelectionManager.Add(this, append, mark);
            return Document != null;
        }

        public bool ModifyDefinition(object definition, object topDoc, object component)
        {
            Definition = definition;
            return true;
        }

        internal XElement ToXml() => new XElement("Feature", new XAttribute("Name", Name ?? ""), new XAttribute("Type", TypeName ?? ""), new XAttribute("Suppressed", Suppressed), SubFeatures.Select(f => f.ToXml()));

        internal static Feature FromXml(XElement x)
        {
            var f = new Feature { Name = (string)x.Attribute("Name"), TypeName = (string)x.Attribute("Type"), Suppressed = (bool)x.Attribute("Suppressed") };
            foreach (var s in x.Elements("Feature"))
            {
                var sub = FromXml(s);
                sub.Owner = f;
                f.SubFeatures.Add(sub);
            }
            return f;
        }
    }

    public partial class FeatureManager
    {
        readonly ModelDoc2 _doc;
        internal FeatureManager(ModelDoc2 doc) { _doc = doc; }

        /// <summary>The features of the tree; all of them with their sub-features, or the top level only.</summary>
        public object GetFeatures(bool topLevelOnly) => (topLevelOnly ? _doc.Features : _doc.AllFeatures()).Cast<object>().ToArray();

        public object GetFlatPatternFolder() => null;
        public object GetSheetMetalFolder() => null;

        /// <summary>Adds a feature of the given type with a name made from it, as the host numbers new features.</summary>
        internal Feature Add(string typeName, string baseName)
        {
            int n = 1;
            while (_doc.FeatureByName(baseName + n) != null) n++;
            return _doc.AddFeature(baseName + n, typeName);
        }

        /// <summary>Splits the bodies: the marked bodies are consumed, or saved where a path is given.</summary>
        public Feature PostSplitBody(Body2[] bodies, bool consumeCut, Vertex[] origins, string[] savePaths)
        {
            if (bodies == null)
                return null;
            var part = _doc as PartDoc;
            // The pieces of the bodies the last PreSplitBody2 cut take their place first.
            foreach (var cut in _split?.Where(s => part != null && !s.Value.Contains(s.Key)) ?? Enumerable.Empty<KeyValuePair<Body2, List<Body2>>>())
            {
                part.Bodies.Remove(cut.Key);
                part.Bodies.AddRange(cut.Value);
            }
            _split = null;
            for (int i = 0; i < bodies.Length; i++)
            {
                var path = savePaths != null && i < savePaths.Length ? savePaths[i] : null;
                if (!string.IsNullOrEmpty(path))
                {
                    var piece = new PartDoc();
                    piece.AddBody(bodies[i].Name, bodies[i].Box, bodies[i].IsSolid);
                    int errors = 0;
                    piece.SaveTo(path, ref errors);
                }
                if (consumeCut)
                    part?.Bodies.Remove(bodies[i]);
            }
            return Add("Split", "Split");
        }

        /// <summary>A feature definition to fill in: 88 a tab and slot.</summary>
        public object CreateDefinition(int type) => type == 88 ? new TabAndSlotFeatureData() : null;

        /// <summary>Adds the feature a tab-and-slot definition describes, with the definition.</summary>
        public Feature CreateFeature(object definition)
        {
            if (!(definition is TabAndSlotFeatureData))
                return null;
            var feature = Add("TabAndSlot", "Tab and Slot");
            feature.Definition = definition;
            return feature;
        }

        /// <summary>Adds the feature given, named as Add names a new one.</summary>
        internal T Add<T>(T feature, string typeName, string baseName) where T : Feature
        {
            int n = 1;
            while (_doc.FeatureByName(baseName + n) != null) n++;
            feature.Name = baseName + n;
            feature.TypeName = typeName;
            return _doc.AddFeature(feature);
        }

        IEnumerable<T> Selected<T>() => _doc.SelectionManager.Items.Select(i => i.Object).OfType<T>();

        /// <summary>
        /// A plane through the selected edge (its two selected vertices, or the edge), turned by the angle about it
        /// from the selected face; the flip option turns it the other way.
        /// </summary>
        public RefPlane InsertRefPlane(int firstConstraint, double angle, int p2, double p3, int p4, double p5)
        {
            var face = Selected<Face2>().FirstOrDefault();
            var ends = Selected<Vertex>().Select(v => v.Point).ToList();
            if (ends.Count < 2)
                ends = Selected<Edge>().Take(1).SelectMany(e => new[] { e.Start.Point, e.End.Point }).ToList();
            if (face?.Normal == null || ends.Count < 2)
                return null;
            if ((firstConstraint & (int)swRefPlaneReferenceConstraints_e.swRefPlaneReferenceConstraint_OptionFlip) != 0)
                angle = -angle;
            double[] n = face.Normal, d = Enumerable.Range(0, 3).Select(k => ends[1][k] - ends[0][k]).ToArray();
            double length = Math.Sqrt(d.Sum(x => x * x));
            d = d.Select(x => x / length).ToArray();
            var dn = RefPlane.Cross(d, n);
            var normal = Enumerable.Range(0, 3).Select(k => n[k] * Math.Cos(angle) + dn[k] * Math.Sin(angle)).ToArray();
            return Add(new RefPlane(), "RefPlane", "Plane").Place(ends[0], d, RefPlane.Cross(normal, d));
        }

        /// <summary>Knits the selected faces into a surface body named after the feature, with one face of their side and extent.</summary>
        public dynamic InsertSewRefSurface(bool useGapFilters, bool tryToFormSolid, bool mergeEntities, double knitTolerance, double maxValueForGapRange)
        {
            var faces = Selected<Face2>().ToList();
            if (faces.Count == 0 || !(_doc is PartDoc part))
                return null;
            var feature = Add(new Feature(), "SewRefSurface", "Surface-Knit");
            var sheet = part.AddBody(feature.Name, Body2.BoxAround(faces.SelectMany(f => f.Points())), false);
            var face = new Face2 { Body = sheet, Document = part, Normal = faces[0].Normal, Area = faces.Sum(f => f.Area) };
            sheet.Faces.Add(face);
            feature.Faces.Add(face);
            return feature;
        }

        /// <summary>Thickens the selected feature's surface along its face's normal into a solid body named after the new feature.</summary>
        public Feature FeatureBossThicken(double thickness, int p1, int faceIndex, bool fillVolume, bool merge, bool useFeatScope, bool useAutoSelect)
        {
            var face = Selected<Feature>().FirstOrDefault()?.Faces.FirstOrDefault();
            if (face?.Body?.Box == null || !(face.Normal is double[]) || !(_doc is PartDoc part))
                return null;
            double[] box = (double[])face.Body.Box.Clone(), n = face.Normal;
            for (int k = 0; k < 3; k++)
                box[n[k] > 0 ? k + 3 : k] += n[k] * thickness;
            var feature = Add(new Feature { Definition = new ThickenFeatureData() }, "Thicken", "Thicken");
            part.AddBody(feature.Name, box);
            return feature;
        }

        /// <summary>Extrudes the selected sketch by the depth along its plane's normal into a solid body named after the feature.</summary>
        public Feature FeatureExtrusion3(bool p0, bool p1, bool reverseDirection, int p3, int p4, double depthOfExtrusion, double depthOfExtrusion6, bool p7, bool p8, bool p9, bool p10, double p11, double p12, bool p13, bool p14, bool p15, bool p16, bool p17, bool p18, bool p19, int p20, double p21, bool p22)
        {
            var sketch = Selected<Sketch>().FirstOrDefault();
            if (sketch == null || sketch.Points.Count == 0 || !(_doc is PartDoc part))
                return null;
            var n = sketch.Plane?.Normal ?? new double[] { 0, 0, 1 };
            double d = reverseDirection ? -depthOfExtrusion : depthOfExtrusion;
            var feature = Add(new Feature(), "Extrusion", "Boss-Extrude");
            part.AddBody(feature.Name, Body2.BoxAround(sketch.Points.SelectMany(p => new[] { new[] { p.X, p.Y, p.Z }, new[] { p.X + n[0] * d, p.Y + n[1] * d, p.Z + n[2] * d } })));
            return feature;
        }

        Dictionary<Body2, List<Body2>> _split;

        /// <summary>
        /// Cuts each solid body by the selected planes and gives the bodies that result, cut or not. Bodies are boxes:
        /// a plane cuts a box at its point, across the axis its normal leans on most among those it passes inside.
        /// </summary>
        public object PreSplitBody2()
        {
            var planes = Selected<Feature>().Where(f => f.TypeName == "RefPlane").ToList();
            if (planes.Count == 0 || !(_doc is PartDoc part))
                return null;
            _split = new Dictionary<Body2, List<Body2>>();
            foreach (var body in part.Bodies.Where(b => b.IsSolid && b.Box != null))
            {
                var boxes = planes.Aggregate(new List<double[]> { body.Box }, (list, plane) => list.SelectMany(b => Cut(b, plane as RefPlane)).ToList());
                _split[body] = boxes.Count == 1 ? new List<Body2> { body } : boxes.Select(b => new Body2 { Name = body.Name, Box = b, Document = _doc }).ToList();
            }
            return _split.Values.SelectMany(b => b).Cast<object>().ToArray();
        }

        static IEnumerable<double[]> Cut(double[] box, RefPlane plane)
        {
            double[] n = plane?.Normal, o = plane?.Origin;
            var axis = n == null ? null : Enumerable.Range(0, 3).Where(k => Math.Abs(n[k]) > 1e-9 && box[k] + 1e-9 < o[k] && o[k] < box[k + 3] - 1e-9)
                .OrderByDescending(k => Math.Abs(n[k])).Cast<int?>().FirstOrDefault();
            if (axis == null)
                return new[] { box };
            double[] low = (double[])box.Clone(), high = (double[])box.Clone();
            low[axis.Value + 3] = high[axis.Value] = o[axis.Value];
            return new[] { low, high };
        }
    }

    /// <summary>A reference plane: a point, two directions in it, and the normal U x V.</summary>
    public partial class RefPlane
    {
        internal double[] Origin, U, V;
        internal double[] Normal => U == null ? null : Cross(U, V);

        internal RefPlane Place(double[] origin, double[] u, double[] v)
        {
            Origin = origin;
            U = u;
            V = v;
            // Corners in this order give the normal U x V to the callers that read it through them.
            CornerPoints = new[] { At(0, 0), At(0, 0.1), At(0.1, 0.1), At(0.1, 0) }.Select(p => (object)new MathPoint { ArrayData = p }).ToArray();
            return this;
        }

        /// <summary>The model point at (x, y) on the plane.</summary>
        internal double[] At(double x, double y) => Enumerable.Range(0, 3).Select(k => Origin[k] + x * U[k] + y * V[k]).ToArray();

        internal static double[] Cross(double[] a, double[] b) => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
    }

    public partial class ModelDoc2
    {
        /// <summary>The planes a new part or assembly starts with, in the host's tree order (front, top, right), and its origin.</summary>
        internal void AddDefaultPlanes()
        {
            double[] x = { 1, 0, 0 }, y = { 0, 1, 0 }, z = { 0, 0, 1 };
            AddFeature(new RefPlane { Name = "Front Plane", TypeName = "RefPlane" }.Place(new double[3], z, x));
            AddFeature(new RefPlane { Name = "Top Plane", TypeName = "RefPlane" }.Place(new double[3], x, y));
            AddFeature(new RefPlane { Name = "Right Plane", TypeName = "RefPlane" }.Place(new double[3], y, z));
            AddFeature("Origin", "OriginProfileFeature");
        }

        /// <summary>Extends the selected face's surface body by the distance across each side it spans.</summary>
        public void InsertExtendSurface(bool extendLinear, int p1, double distance)
        {
            var face = SelectionManager.Items.Select(i => i.Object).OfType<Face2>().FirstOrDefault();
            var box = face?.Body?.Box;
            if (box == null)
                return;
            for (int k = 0; k < 3; k++)
                if (box[k + 3] > box[k])
                {
                    box[k] -= distance;
                    box[k + 3] += distance;
                }
            FeatureManager.Add(new Feature(), "SurfaceExtend", "Surface-Extend").Faces.Add(face);
        }
    }

    public partial class TabAndSlotFeatureData
    {
        public List<TabAndSlotGroupData> Groups { get; } = new List<TabAndSlotGroupData>();
        public object SelectionAddNewGroup() { Groups.Add(new TabAndSlotGroupData()); return Groups.Last(); }
    }

    /// <summary>
    /// A body folder, the definition of a cut-list folder feature: its bodies, its folder type (Type) and the kind
    /// of cut list it holds (1 solid bodies, 2 sheet metal, 3 weldment). The feature keeps the cut-list properties.
    /// </summary>
    public partial class BodyFolder
    {
        internal Feature Feature;
        public List<Body2> Bodies { get; } = new List<Body2>();
        public int Type { get; set; }
        public int CutListType { get; set; }

        public dynamic GetBodies() => Bodies.Cast<object>().ToArray();
        public int GetBodyCount() => Bodies.Count;
        public int GetCutListType() => CutListType;
        public Feature GetFeature() => Feature;
        public bool UpdateCutList() => true;
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class BomFeature
    {
        public string Configuration { get; set; }
        public bool FollowAssemblyOrder2 { get; set; }
    }
    public partial class DimPatternFeatureData
    {
        public bool AccessSelections(ModelDoc2 _modelDoc, Component2 p1) => default;
        public bool AddDimension() => default;
        public bool AddInstanceAt(bool p0, int p1) => default;
        public bool DeleteDimension(string controllingDimension) => default;
        public bool DeleteInstanceAt(int ix) => default;
        public void ExportToExcel(string path, bool p1) { }
        public int GetControllingDimensionCount() => default;
        public string GetControllingDimensionName(int controllingDimIndex) => default;
        public int GetInstanceCount() => default;
        public string GetInstanceDimensionName(string insName, string cdName) => default;
        public string GetInstanceNameByIndex(int ix) => default;
        public void ImportFromExcel(string path) { }
        public void ReleaseSelectionAccess() { }
        public void SetInstanceDimensionValue(int ix, string controllingdimension, double value) { }
    }
    public partial class Feature : Entity
    {
        public CustomPropertyManager CustomPropertyManager { get; set; }
        public dynamic GetBody() => default;
        public bool GetBox(ref object boundingBox) => default;
        public dynamic GetChildren() => default;
        public int GetEditStatus() => default;
        public int GetErrorCode2(out bool isWarning) { isWarning = default; return default; }
        public dynamic GetFirstDisplayDimension() => default;
        public string GetNameForSelection(out string selectType) { selectType = default; return default; }
        public dynamic GetNextDisplayDimension(object first) => default;
        public dynamic GetParents() => default;
        public bool HasMaterialPropertyValues() => default;
        public object IsSuppressed2(int p0, string[] configurationNames) => default;
        public bool ModifyDefinition(object _data, ModelDoc2 _modelDoc, Component2 component) => default;
        public bool SetSuppression2(int p0, int p1, string[] configurationNames) => default;
        public int Visible { get; set; }
    }
    public partial class FeatureManager
    {
        public dynamic CreateSaveBodyFeature(Body2[] p0, string[] p1, string assemblyName, bool p3, bool p4) => default;
        public bool EnableFeatureTree { get; set; }
        public bool EnableFeatureTreeWindow { get; set; }
        public Feature FeatureAdvancedTableDrivenPattern() => default;
        public Feature FeatureCut3(bool p0, bool p1, bool reverseDirection, int p3, int p4, double depthOfExtrusion, double depthOfExtrusion6, bool p7, bool p8, bool p9, bool p10, double p11, double p12, bool p13, bool p14, bool p15, bool p16, bool p17, bool p18, bool p19, bool p20, bool p21, bool p22, int p23, double p24, bool p25) => default;
        public Feature FeatureCutThin2(bool p0, bool p1, bool reverseDirection, int p3, int p4, double depthOfCut, double depthOfCut6, bool p7, bool p8, bool p9, bool p10, double p11, double p12, bool p13, bool p14, bool p15, bool p16, double widthOfCut, double p18, double p19, int p20, int p21, bool p22, double p23, bool p24, bool p25, int p26, double p27, bool p28) => default;
        public Feature FeatureLinearPattern4(int p0, double spacing1, int p2, double spacing2, bool p4, bool p5, object p6, object p7, bool p8, bool p9, bool p10, bool p11, bool p12, bool p13, bool p14, bool p15, bool p16, bool p17, double p18, double p19) => default;
        public dynamic InsertCombineFeature(int p0, Body2 p1, Body2[] bodies) => default;
        public dynamic InsertMoveCopyBody2(double transX, double transY, double transZ, int p3, double rotPointX, double rotPointY, double rotPointZ, double rotAngleX, double rotAngleY, double rotAngleZ, bool bCopy, int p11) => default;
        public dynamic InsertScale(short p0, bool p1, double xScale, double yScale, double zScale) => default;
        public dynamic InsertSubFolder() => default;
        public bool InsertVaryInstanceOverride(string dim, int p1, int p2, int direction, int instanceRowIndex, int instanceColumnIndex, double overrideValue) => default;
        public bool IsNameUsed(int type0, string name) => default;
        public bool MoveToFolder(string toFeature, string fromFeature, bool isFolder) => default;
        public dynamic PostIntersect(bool[] intersectionsToExclude, bool merge, bool consume) => default;
        public object PreIntersect2(bool capPlanar, int regionType) => default;
        public void UpdateFeatureTree() { }
    }
    public partial class FlatPatternFolder
    {
        public object GetFeature() => default;
        public object GetFlatPatterns() => default;
    }
    public partial class ILight : Feature
    {
    }
    public partial class Light : ILight
    {
    }
    public partial class LocalLinearPatternFeatureData
    {
        public bool AccessSelections(ModelDoc2 _modelDoc, Component2 p1) => default;
        public dynamic SkippedItemArray { get; set; }
    }
    public partial class RefPlane : Feature
    {
        public object CornerPoints { get; set; }
    }
    public partial class RefPoint : Feature
    {
        public MathPoint GetRefPoint() => default;
    }
    public partial class SheetMetalFeatureData
    {
        public void AccessSelections(object p0, object p1) { }
        public void ReleaseSelectionAccess() { }
        public double Thickness { get; set; }
    }
    public partial class SheetMetalFolder
    {
        public object GetFeature() => default;
        public object GetSheetMetals() => default;
    }
    public partial class SweepFeatureData
    {
        public bool AdvancedSmoothing { get; set; }
        public bool AlignWithEndFaces { get; set; }
        public bool AutoSelect { get; set; }
        public bool CircularProfile { get; set; }
        public double CircularProfileDiameter { get; set; }
        public bool D1ReverseTwistDir { get; set; }
        public int Direction { get; set; }
        public short EndTangencyType { get; set; }
        public bool FeatureScope { get; set; }
        public bool MaintainTangency { get; set; }
        public bool Merge { get; set; }
        public bool MergeSmoothFaces { get; set; }
        public int PathAlignmentType { get; set; }
        public void SetTwistAngle(int angle) { }
        public void SetWallThickness(bool foward, double wallThickness) { }
        public short StartTangencyType { get; set; }
        public bool TangentPropagation { get; set; }
        public bool ThinFeature { get; set; }
        public short ThinWallType { get; set; }
        public short TwistControlType { get; set; }
    }
    public partial class ThickenFeatureData
    {
    }
    public partial class TabAndSlotGroupData
    {
        public double D1OffsetFromStart { get; set; }
        public bool Offset { get; set; }
        public dynamic SelectionSlotFace { get; set; }
        public Edge SelectionTabEdge { get; set; }
        public double Spacing { get; set; }
        public int SpacingNumberOfInstances { get; set; }
        public dynamic TabFace { get; set; }
        public int TabHeightType { get; set; }
        public double TabHeightValue { get; set; }
        public double TabLength { get; set; }
        public double TabThickness { get; set; }
    }
}
