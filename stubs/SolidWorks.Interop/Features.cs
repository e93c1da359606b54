// Stands in for the CAD host's feature tree (SolidWorks.Interop.sldworks): features with a name, a type name,
// suppression, a definition object and sub-features. A call that makes a feature adds it to the tree.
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

        /// <summary>The bodies a split by the selected planes gives: with no kernel to cut them, each solid body whole.</summary>
        public object PreSplitBody2() => (_doc as PartDoc)?.GetBodies2((int)swBodyType_e.swSolidBody, false);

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
    }

    public partial class TabAndSlotFeatureData
    {
        public List<TabAndSlotGroupData> Groups { get; } = new List<TabAndSlotGroupData>();
        public object SelectionAddNewGroup() { Groups.Add(new TabAndSlotGroupData()); return Groups.Last(); }
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class BodyFolder
    {
        public dynamic GetBodies() => default;
        public int GetBodyCount() => default;
        public int GetCutListType() => default;
        public Feature GetFeature() => default;
        public int Type { get; set; }
        public bool UpdateCutList() => default;
    }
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
        public Feature FeatureBossThicken(double thickness, int p1, int faceIndex, bool fillVolume, bool merge, bool useFeatScope, bool useAutoSelect) => default;
        public Feature FeatureCut3(bool p0, bool p1, bool reverseDirection, int p3, int p4, double depthOfExtrusion, double depthOfExtrusion6, bool p7, bool p8, bool p9, bool p10, double p11, double p12, bool p13, bool p14, bool p15, bool p16, bool p17, bool p18, bool p19, bool p20, bool p21, bool p22, int p23, double p24, bool p25) => default;
        public Feature FeatureCutThin2(bool p0, bool p1, bool reverseDirection, int p3, int p4, double depthOfCut, double depthOfCut6, bool p7, bool p8, bool p9, bool p10, double p11, double p12, bool p13, bool p14, bool p15, bool p16, double widthOfCut, double p18, double p19, int p20, int p21, bool p22, double p23, bool p24, bool p25, int p26, double p27, bool p28) => default;
        public Feature FeatureExtrusion3(bool p0, bool p1, bool reverseDirection, int p3, int p4, double depthOfExtrusion, double depthOfExtrusion6, bool p7, bool p8, bool p9, bool p10, double p11, double p12, bool p13, bool p14, bool p15, bool p16, bool p17, bool p18, bool p19, int p20, double p21, bool p22) => default;
        public Feature FeatureLinearPattern4(int p0, double spacing1, int p2, double spacing2, bool p4, bool p5, object p6, object p7, bool p8, bool p9, bool p10, bool p11, bool p12, bool p13, bool p14, bool p15, bool p16, bool p17, double p18, double p19) => default;
        public dynamic InsertCombineFeature(int p0, Body2 p1, Body2[] bodies) => default;
        public dynamic InsertDwgOrDxfFile2(string filePath, ImportDxfDwgData _data) => default;
        public dynamic InsertMoveCopyBody2(double transX, double transY, double transZ, int p3, double rotPointX, double rotPointY, double rotPointZ, double rotAngleX, double rotAngleY, double rotAngleZ, bool bCopy, int p11) => default;
        public RefPlane InsertRefPlane(int p0, double angle, int p2, double p3, int p4, double p5) => default;
        public dynamic InsertScale(short p0, bool p1, double xScale, double yScale, double zScale) => default;
        public dynamic InsertSewRefSurface(bool useGapFilters, bool tryToFormSolid, bool mergeEntities, double knitTolerance, double maxValueForGapRange) => default;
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
