// Generated do-nothing members of the CAD host stand-in (see the area files for behaviour).
#pragma warning disable
using System;
using System.Collections.Generic;
using SolidWorks.Interop.cosworks;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swdocumentmgr;
using SolidWorks.Interop.swmotionstudy;
using SolidWorks.Interop.swpublished;
using SolidWorksTools;
using SolidWorksTools.File;
namespace SolidWorks.Interop.cosworks
{
    public partial class CosmosWorks
    {
        public dynamic ActiveDoc { get; set; }
    }
    public partial class CwAddincallback
    {
        public dynamic CosmosWorks { get; set; }
    }
    public partial class CWModelDoc
    {
        public dynamic StudyManager { get; set; }
    }
    public partial class CWStudy
    {
        public int ExportSimulationStudy(string locationPath, string fileName, int format, int nodeOffset, int elementOffset, int option, int unit) => default;
        public dynamic Mesh { get; set; }
        public string Name { get; set; }
    }
    public partial class CWStudyManager
    {
        public dynamic GetStudy(int index) => default;
        public int StudyCount { get; set; }
    }
}
namespace SolidWorks.Interop.sldworks
{
    public partial class Annotation
    {
        public string GetName() => default;
        public object GetPosition() => default;
        public object GetTextFormat(int p0) => default;
        public bool IsDangling() => default;
        public bool Select3(bool append, SelectData p1) => default;
        public string SetName(string value) => default;
        public void SetPosition2(double x, double y, double z) { }
        public void SetTextFormat(int p0, bool p1, TextFormat tf) { }
        public int Visible { get; set; }
    }
    public partial class AppearanceSetting
    {
        public bool BlurryReflection { get; set; }
        public int Color { get; set; }
        public double Diffuse { get; set; }
        public bool DoubleSided { get; set; }
        public double Luminous { get; set; }
        public double Reflection { get; set; }
        public double RoundSharpEdges { get; set; }
        public double Specular { get; set; }
        public int SpecularColor { get; set; }
        public double SpecularSpread { get; set; }
        public double Transparent { get; set; }
    }
    public partial class AssemblyDoc : ModelDoc2
    {
        public object[] AddComponents3(string[] names, double[] transforms, string[] coordSystemNames) => default;
    }
    public partial class Attribute
    {
        public bool Delete(bool buildTree) => default;
        public dynamic GetBody() => default;
        public dynamic GetEntity2() => default;
        public string GetName() => default;
        public object GetParameter(string nameIn) => default;
        public Component2 IGetComponent2() => default;
    }
    public partial class AttributeDef
    {
        public bool AddParameter(string nameIn, int type1, double defaultValue, int p3) => default;
        public object CreateInstance5(ModelDoc2 _modelDoc, object p1, string nameIn, int options, int configurationOption) => default;
        public bool Register() => default;
    }
    public partial class Body2 : IBody2
    {
        public bool ApplyTransform(MathTransform p0) => default;
        public dynamic Copy2(bool preserveFaceIDs) => default;
        public bool DisableDisplay { get; set; }
        public int Display3(object _component, int color, int selectable1) => default;
        public void DisplayWireFrameXOR(object _partDoc, int color) { }
        public Body2 ExtendSurface(object edgesToExtend, bool extendLinear, int endCondition, double dist, Vertex vertex, Face face) => default;
        public bool GetCoincidenceTransform2(Body2 _body, out MathTransform transform) { transform = default; return default; }
        public int GetFaceCount() => default;
        public int GetFeatureCount() => default;
        public object GetFeatures() => default;
        public dynamic GetFirstFace() => default;
        public dynamic GetMaterialPropertyName(string configName, out string databaseName) { databaseName = default; return default; }
        public string GetSelectionId() => default;
        public object GetTessellation(object p0) => default;
        public dynamic GetTexture(string configName) => default;
        public bool HasMaterialPropertyValues() => default;
        public void Hide(object _component) { }
        public bool IsSheetMetal() => default;
        public bool IsTemporaryBody() => default;
        public double[] MaterialPropertyValues2 { get; set; }
        public void Save(object stream) { }
        public bool Select2(bool append, SelectData _selectData) => default;
        public void SetMaterialProperty(string configName, string fileName, string materialName) { }
        public bool SetTexture(string configName, Texture _texture) => default;
    }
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
    public partial class BomTableAnnotation : TableAnnotation
    {
        public BomFeature BomFeature { get; set; }
        public void Collapse(int p0, int rowIx) { }
        public bool Dissolve(int rowIx) => default;
        public int GetComponentsCount2(int rowIx, string configuration, out string itemNumber, out string partNumber) { itemNumber = default; partNumber = default; return default; }
        public dynamic GetModelPathNames(int rowIx, out string itemNumber, out string partNumber) { itemNumber = default; partNumber = default; return default; }
        public int GetModelPathNamesCount(int rowIx) => default;
    }
    public partial class BreakLine
    {
        public double GetPosition(int p0) => default;
        public int Orientation { get; set; }
        public void Select(bool p0, object p1) { }
    }
    public partial class BSurfParamData
    {
        public int ControlPointColumnCount { get; set; }
        public int ControlPointRowCount { get; set; }
        public object GetControlPoints(int j, int i) => default;
        public dynamic UKnots { get; set; }
        public dynamic VKnots { get; set; }
    }
    public partial class Camera : Feature
    {
        public double AspectRatio { get; set; }
        public bool DepthOfFieldEnabled { get; set; }
        public double DepthOfFieldOffset { get; set; }
        public double FieldOfViewAngle { get; set; }
        public double FieldOfViewDepth { get; set; }
        public double FieldOfViewHeight { get; set; }
        public double GetFocalDistance() => default;
        public double GetPointOfInterestDistance() => default;
        public dynamic GetPosition() => default;
        public void GetPositionCartesian(out double p0, out double p1, out double p2) { p0 = default; p1 = default; p2 = default; }
        public void GetPositionSpherical(out double p0, out double p1, out double p2) { p0 = default; p1 = default; p2 = default; }
        public dynamic GetUpVector() => default;
        public dynamic GetViewVector() => default;
        public int ID { get; set; }
        public bool LockCameraPosition { get; set; }
        public bool Perspective { get; set; }
        public double Pitch { get; set; }
        public int PositionType { get; set; }
        public double RotationRollAngle { get; set; }
        public bool RotationRollBySelection { get; set; }
        public dynamic RotationRollEntity { get; set; }
        public bool RotationRollFlipDirection { get; set; }
        public void SetPositionCartesian(double x, double y, double z) { }
        public void SetPositionSpherical(double x, double y, double z) { }
        public bool TargetPointBySelection { get; set; }
        public MathPoint TargetPointPosition { get; set; }
        public int Type { get; set; }
        public double Yaw { get; set; }
    }
    public partial class CommandTab
    {
        public bool Active { get; set; }
        public CommandTabBox AddCommandTabBox() => default;
        public CommandTabBox AddSeparator(CommandTabBox _commandTabBox, int commandID) => default;
        public object CommandTabBoxes() => default;
        public int GetCommandTabBoxCount() => default;
        public string Name { get; set; }
        public void RemoveCommandTabBox(CommandTabBox _commandTabBox) { }
        public bool Visible { get; set; }
    }
    public partial class CommandTabBox
    {
        public bool AddCommands(int[] commandIDs, int[] textDisplayStyles) => default;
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
        public bool IsHidden(bool considerSuppressed) => default;
        public string ReferencedDisplayState2 { get; set; }
        public dynamic Transform2 { get; set; }
    }
    public partial class Configuration
    {
        public bool AddRebuildSaveMark { get; set; }
        public bool ApplyDisplayState(string name) => default;
        public int ChildComponentDisplayInBOM { get; set; }
        public bool CreateDisplayState(string name) => default;
        public bool DeleteDisplayState(string name) => default;
        public double[] GetDisplayStateProperties(string dsName) => default;
        public object GetDisplayStates() => default;
        public void GetParameters(out object keys, out object values) { keys = default; values = default; }
        public dynamic GetRootComponent3(bool p0) => default;
        public dynamic GetScene() => default;
        public bool LargeDesignReviewMark { get; set; }
        public bool RenameDisplayState(string oldDS, string newDS) => default;
        public void SetParameters(ref object k, ref object v) { }
    }
    public partial class ConfigurationManager
    {
        public bool GetConfigurationParams(string confName, out object o1, out object o2) { o1 = default; o2 = default; return default; }
        public int GetConfigurationParamsCount(string confName) => default;
        public bool SetConfigurationParams(string confName, ref object keys, ref object values) => default;
    }
    public partial class Curve
    {
        public double[] CircleParams { get; set; }
        public double GetLength3(double p0, double p1) => default;
        public bool IsCircle() => default;
    }
    public partial class CustomPropertyManager
    {
    }
    public partial class Decal : IDecal
    {
        public int DecalID { get; set; }
        public bool Hidden { get; set; }
        public int IGetMaskExcludedColors(int dim) => default;
        public string MaskFilename { get; set; }
        public bool MaskInvert { get; set; }
        public int MaskType { get; set; }
    }
    public partial class DesignTable
    {
        public bool Attach() => default;
        public bool AutoAddNewConfigs { get; set; }
        public bool AutoAddNewParams { get; set; }
        public void Detach() { }
        public dynamic EditTable2(bool newWindow) => default;
        public string GetEntryText(int row, int col) => default;
        public object GetEntryValue(int row, int col) => default;
        public string GetTitle() => default;
        public int GetTotalColumnCount() => default;
        public int GetTotalRowCount() => default;
        public bool IsActive() => default;
        public bool SaveAsExcelFile(string outputPath) => default;
        public dynamic UpdateTable(int forceUpdate, bool p1) => default;
    }
    public partial class Dimension
    {
        public int DrivenState { get; set; }
        public string FullName { get; set; }
        public object GetSystemValue3(int p0, string p1) => default;
        public object GetValue3(int p0, string p1) => default;
        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public int SetValue3(double valueInUserUnits, int p1, string p2) => default;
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
    public partial class DisplayDimension
    {
        public bool CenterText { get; set; }
        public Annotation GetAnnotation() => default;
        public Dimension GetDimension2(int chamferIx) => default;
        public string GetNameForSelection() => default;
        public bool OffsetText { get; set; }
        public double Scale2 { get; set; }
        public void SetText(int p0, string text) { }
        public bool ShowDimensionValue { get; set; }
    }
    public partial class DisplayStateSetting
    {
        public dynamic Entities { get; set; }
        public int GetEntityCount() => default;
        public int GetNameCount() => default;
        public dynamic Names { get; set; }
        public int Option { get; set; }
        public bool PartLevel { get; set; }
        public bool RemoveAppearance { get; set; }
    }
    public partial class DragArrowManipulator : Manipulator
    {
    }
    public partial class DragOperator
    {
        public void AddComponent(Component2 _component, bool p1) { }
        public bool BeginDrag() => default;
        public bool CollisionDetectionEnabled { get; set; }
        public bool DragAsUI(MathTransform _mathTransform) => default;
        public int DragMode { get; set; }
        public bool EndDrag() => default;
        public bool GraphicsRedrawEnabled { get; set; }
        public void SetDragPoint(double[] p0) { }
    }
    public partial class DrawingDoc : ModelDoc2
    {
        public bool ActivateView(string viewToActivate) => default;
        public View ActiveDrawingView { get; set; }
        public void BreakView() { }
        public bool CreateDrawViewFromModelView(string modelName, string viewName, double xPos, double yPos, double p4) => default;
        public View CreateDrawViewFromModelView2(string modelName, string viewName, double xPos, double yPos, double p4) => default;
        public View CreateDrawViewFromModelView3(string modelName, string viewName, double xPos, double yPos, double p4) => default;
        public void EditSheet() { }
        public void EditTemplate() { }
        public View GetFirstView() => default;
        public object GetViews() => default;
        public object InsertModelAnnotations3(int p0, int p1, bool allViews, bool duplicataDims, bool hiddenFeatureDims, bool usePlacemantInSketch) => default;
        public bool PasteSheet(int p0, int p1) => default;
        public bool ReplaceViewModel(string newModelPath, object[] views, object[] instances) => default;
        public bool SetupSheet6(string name, int p1, int p2, double scale1, double scale2, bool firstAngle, object sheetTemplateName, double width, double height, string viewName, bool p10, int p11, int p12, int p13, int p14, int p15, int p16) => default;
        public void UnBreakView() { }
    }
    public partial class Edge : Entity
    {
        public dynamic GetBody() => default;
        public Curve GetCurve() => default;
        public object GetCurveParams2() => default;
        public dynamic GetTwoAdjacentFaces2() => default;
    }
    public partial class Entity
    {
        public dynamic FindAttribute(AttributeDef _attributeDef, int whichOne) => default;
    }
    public partial class EquationMgr
    {
        public void Delete(int i) { }
        public void EvaluateAll() { }
        public bool get_Disabled(int i) => default;
        public string get_Equation(int i) => default;
        public bool get_GlobalVariable(int i) => default;
        public int GetConfigurationOption(int i) => default;
        public int GetCount() => default;
        public void set_Equation(int index, string fullEquation) { }
        public int SetEquationAndConfigurationOption(int index, string fullEquation, int configurationOption, string[] configurationNames) => default;
        public int Status { get; set; }
        public dynamic Value { get; set; }
    }
    public partial class ExportPdfData
    {
        public bool ExportAs3D { get; set; }
        public object GetSheets() => default;
        public int GetWhichSheets() => default;
        public bool SetSheets(int p0, string[] p1) => default;
        public bool ViewPdfAfterSaving { get; set; }
    }
    public partial class Face : Entity
    {
    }
    public partial class Face2 : Face
    {
        public int AddPropertyExtension(string value) => default;
        public dynamic GetAllDecalProperties() => default;
        public dynamic GetBox() => default;
        public object GetClosestPointOn(double x, double y, double z) => default;
        public int GetDecalsCount() => default;
        public int GetFaceId() => default;
        public object GetFeature() => default;
        public int GetFeatureId() => default;
        public int GetLoopCount() => default;
        public dynamic GetLoops() => default;
        public object GetPropertyExtension(int idMinusOne) => default;
        public Surface GetSurface() => default;
        public object GetTessNorms() => default;
        public object GetTessTextures() => default;
        public int GetTessTriangleCount() => default;
        public object GetTessTriangles(bool convert = default) => default;
        public object GetTessTriStripEdges() => default;
        public object GetTessTriStripNorms() => default;
        public object GetTessTriStrips(bool convert) => default;
        public dynamic GetTexture(string configurationName) => default;
        public dynamic GetUVBounds() => default;
        public bool HasMaterialPropertyValues() => default;
        public void Highlight(bool enable) { }
        public void IGetDecalProperties(Decal p0, ref FaceDecalProperties decalProperties) { }
        public bool IsSame(Face2 _face) => default;
        public string MaterialIdName { get; set; }
        public double[] MaterialPropertyValues { get; set; }
        public string MaterialUserName { get; set; }
        public dynamic Normal { get; set; }
        public double[] ReverseEvaluate(double x, double y, double z) => default;
    }
    public partial class FaceDecalProperties
    {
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
        public object CreateDefinition(int p0) => default;
        public Feature CreateFeature(object _sweepFeatureData) => default;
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
        public object PreSplitBody2() => default;
        public void UpdateFeatureTree() { }
    }
    public partial class FlatPatternFolder
    {
        public object GetFeature() => default;
        public object GetFlatPatterns() => default;
    }
    public partial class Frame
    {
        public bool AddMenuPopupIcon3(int docType, int selectType, string hintString, int identifier, string callbackFunction, string callbackUpdateFunction, string customNames, object imageList) => default;
    }
    public partial class IBody2 : Entity
    {
    }
    public partial class IDecal : RenderMaterial
    {
        public int GetMaskExcludedColorsCount() => default;
    }
    public partial class ILight : Feature
    {
    }
    public partial class IModelDoc2
    {
    }
    public partial class ImportDxfDwgData
    {
        public bool get_AddSketchConstraints(string activeSheetName) => default;
        public int get_LengthUnit(string activeSheetName) => default;
        public bool set_AddSketchConstraints(string activeSheetName, bool value) => default;
        public object set_LengthUnit(string activeSheetName, int p1) => default;
        public bool SetPosition(string activeSheetName, int positioning, double x, double y) => default;
    }
    public partial class IParameter
    {
        public object GetDoubleValue() => default;
        public string GetName() => default;
        public object GetStringValue() => default;
        public void GetVector(out double x, out double y, out double z) { x = default; y = default; z = default; }
        public void SetDoubleValue(double val) { }
        public void SetStringValue(string value) { }
        public void SetVector(double x, double y, double z) { }
    }
    public partial class ISketchSegment : Entity
    {
        public bool ConstructionGeometry { get; set; }
    }
    public partial class Light : ILight
    {
    }
    public partial class LocalLinearPatternFeatureData
    {
        public bool AccessSelections(ModelDoc2 _modelDoc, Component2 p1) => default;
        public dynamic SkippedItemArray { get; set; }
    }
    public partial class Loop2
    {
        public dynamic GetEdges() => default;
        public Loop2 GetNext() => default;
    }
    public partial class Manipulator
    {
        public object GetSpecificManipulator() => default;
    }
    public partial class Mate2
    {
    }
    public partial class MateInPlace
    {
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
    public partial class ModelDoc2 : IModelDoc2
    {
        public dynamic AddConfiguration3(string configurationName, string p1, string p2, int p3) => default;
        public dynamic AddDiameterDimension2(double x, double y, double z) => default;
        public dynamic AddDimension2(double x, double y, double z) => default;
        public dynamic AddHorizontalDimension2(double x, double y, double z) => default;
        public dynamic AddVerticalDimension2(double x, double y, double z) => default;
        public void BlankSketch() { }
        public void CloseFamilyTable() { }
        public void DeleteLightSource(int iD) { }
        public void EditCopy() { }
        public void EditDelete() { }
        public void EditSketch() { }
        public bool EditSuppress2() => default;
        public void EditUndo2(int steps) { }
        public bool EditUnsuppress2() => default;
        public object FeatureByPositionReverse(int p0) => default;
        public dynamic get_LightSourcePropertyValues(int iD) => default;
        public int GetBendState() => default;
        public DesignTable GetDesignTable() => default;
        public string GetEntityName(Entity p0) => default;
        public EquationMgr GetEquationMgr() => default;
        public dynamic GetLayerManager() => default;
        public void GetLightSourceExtProperty(int id, int propertyId) { }
        public string GetLightSourceName(int iD) => default;
        public int GetTessellationQuality() => default;
        public dynamic GetUserPreferenceTextFormat(int p0) => default;
        public object GetUserUnit(int p0) => default;
        public void HideComponent2() { }
        public dynamic IGet3rdPartyStorage(string stringIn, bool isStoring) => default;
        public void InsertExtendSurface(bool extendLinear, int p1, double distance) { }
        public object InsertNote(string text) => default;
        public void InsertSketch() { }
        public void IRelease3rdPartyStorage(string stringIn) { }
        public bool IsTessellationValid() => default;
        public void Lock() { }
        public string MaterialIdName { get; set; }
        public dynamic MaterialPropertyValues { get; set; }
        public string MaterialUserName { get; set; }
        public ModelViewManager ModelViewManager { get; set; }
        public bool MultiSelectByRay(double[] rayData, int p1, bool append) => default;
        public void NameView(string viewName) { }
        public dynamic Parameter(string key) => default;
        public void Paste() { }
        public bool SaveBMP(string fileNameIn, int widthIn, int heightIn) => default;
        public string SceneName { get; set; }
        public string SceneUserName { get; set; }
        public void set_LightSourcePropertyValues(int iD, double[] dis) { }
        public int SetBendState(int p0) => default;
        public int SetFeatureManagerWidth(int width) => default;
        public void SetSaveAsFileName(string fileName) { }
        public void SetTessellationQuality(int qualityNum) { }
        public void ShowNamedView2(string modelViewName, int viewId) { }
        public void UnLock() { }
        public void ViewDisplayHiddengreyed() { }
        public void ViewDisplayHiddenremoved() { }
        public void ViewDisplayShaded() { }
        public void ViewDisplayWireframe() { }
        public void ViewOglShading() { }
        public void ViewRwShading() { }
        public void ViewZoomtofit2() { }
        public void WindowRedraw() { }
    }
    public partial class ModelDocExtension
    {
        public dynamic AddComment(string comment) => default;
        public bool AddDecal(Decal rawDecal, out int pw1) { pw1 = default; return default; }
        public bool AddDisplayStateSpecificRenderMaterial(RenderMaterial _rm, int displayStateOpts, string[] dss, out int pw1, out int pw2) { pw1 = default; pw2 = default; return default; }
        public bool AlignDimensions(int p0, double spaceValue) => default;
        public Decal CreateDecal() => default;
        public dynamic CreateMassProperty() => default;
        public RenderMaterial CreateRenderMaterial(string p2mPath) => default;
        public dynamic CreateTexture(string fileName, double scale, double angle, bool blend) => default;
        public bool DeleteAllDecals() => default;
        public bool DeleteDecal(int decalId, bool reassignIdsAndInvalidate) => default;
        public bool DeleteDisplayStateSpecificRenderMaterial(object pw1, object pw2) => default;
        public void DeleteScene() { }
        public void FinishRecordingUndoObject2(string undoObjectName, bool makeHidden) { }
        public dynamic get_DisplayStateSpecMaterialPropertyValues(DisplayStateSetting _dss) => default;
        public object GetActivePropertyManagerPage() => default;
        public object GetAdvancedSaveAsOptions(int saveWithReferencesOptions) => default;
        public AppearanceSetting GetAppearanceSetting() => default;
        public Camera GetCameraById(int i) => default;
        public int GetCameraCount() => default;
        public Camera GetCameraDefinition() => default;
        public object GetCorresponding(object p0) => default;
        public object GetCorrespondingEntity(object p0) => default;
        public Decal GetDecal(int decalId, string p1) => default;
        public object GetDecals() => default;
        public DisplayStateSetting GetDisplayStateSetting(int p0) => default;
        public int GetLicenseType() => default;
        public RenderMaterial GetMaterial(int p0, string name) => default;
        public dynamic GetMotionStudyManager() => default;
        public object GetObjectByPersistReference3(object entityId, out int errorCode) { errorCode = default; return default; }
        public PackAndGo GetPackAndGo() => default;
        public object GetPersistReference3(object swObject11) => default;
        public object GetRenderCustomReferences() => default;
        public dynamic GetRenderMaterials2(int namedView, string[] arr) => default;
        public int GetRenderMaterialsCount2(int namedView, string[] arr) => default;
        public object GetRenderStockReferences() => default;
        public void GetSunLightAdvancedPropertyValues(out double haze, out double sunDiameter, out int groundAlbedo, out double skyGamma) { haze = default; sunDiameter = default; groundAlbedo = default; skyGamma = default; }
        public void GetSunLightSourcePropertyValues(out MathVector nd, out double northLatitude, out double eastLongitude, out double timeZone, out string dateTime) { nd = default; northLatitude = default; eastLongitude = default; timeZone = default; dateTime = default; }
        public int GetUserPreferenceDoubleValueRange(int p0, ref double defaultValue, ref double min, ref double max) => default;
        public bool GetVisibleBox(out MathPoint ul, out MathPoint lr) { ul = default; lr = default; return default; }
        public bool GetWhatsWrong(out object featuresWithErrors, out object errorCodes, out object warningFlags) { featuresWithErrors = default; errorCodes = default; warningFlags = default; return default; }
        public bool HasMaterialPropertyValues() => default;
        public bool HideFeatureManager(bool hide) => default;
        public BomTableAnnotation InsertBomTable3(string templateName, int posX, int posY, int p3, string configurationName, bool hidden, int p6, bool detailedCutList) => default;
        public Camera InsertCamera() => default;
        public bool InsertDeleteFace(int p0) => default;
        public TableAnnotation InsertGeneralTableAnnotation(bool useAnchorPoint, double x, double y, int p3, string tableTemplate, int rows, int columns) => default;
        public int IsSamePersistentID(object entityId1, object entityId2) => default;
        public int NeedsRebuild2 { get; set; }
        public void Refresh3DViews() { }
        public int RenameDocument(string newName) => default;
        public bool RunCommand(int commandID, string newTitle) => default;
        public bool SaveDeFeaturedFile(string file0) => default;
        public object SavePackAndGo(PackAndGo _packAndGo) => default;
        public void SelectAll() { }
        public void set_DisplayStateSpecMaterialPropertyValues(DisplayStateSetting _dss, AppearanceSetting[] values) { }
        public void SetSunLightAdvancedPropertyValues(double haze, double sunDiameter, int groundAlbedo, double skyGamma) { }
        public void SetSunLightSourcePropertyValues(MathVector _mathVector, double northLatitude, double eastLongitude, double timeZone, string dateTime) { }
        public bool SetUserPreferenceTextFormat(int p0, int p1, TextFormat _textFormat) => default;
        public void SetVisibleBox(MathPoint _mathPoint, MathPoint _mathPoint1) { }
        public void StartRecordingUndoObject() { }
        public void UpdateRenderMaterialsInSceneGraph(bool p0) { }
        public void ViewZoomToSheet() { }
    }
    public partial class Modeler
    {
        public Body2 CreateBodyFromBox3(double[] arrayData) => default;
        public object CreateSphericalSurface2(double[] p0, double[] p1, double[] p2, double radius) => default;
        public double FindTwoEdgeMaxDeviation(Edge _edge, Edge _edge1) => default;
        public dynamic Restore(System.Runtime.InteropServices.ComTypes.IStream stream) => default;
    }
    public partial class ModelView
    {
        public void Activate() { }
        public void AddPerspective() { }
        public Camera Camera { get; set; }
        public int DisplayMode { get; set; }
        public void DrawHighlightedItems() { }
        public bool EnableGraphicsUpdate { get; set; }
        public int FrameHeight { get; set; }
        public int FrameLeft { get; set; }
        public int FrameState { get; set; }
        public int FrameTop { get; set; }
        public int FrameWidth { get; set; }
        public object GetEyePoint() => default;
        public double GetIsoPlaneDistance() => default;
        public Mouse GetMouse() => default;
        public dynamic GetNext() => default;
        public dynamic GetViewHWndx64() => default;
        public double GetViewPlaneDistance() => default;
        public void GraphicsRedraw(double[] p0) { }
        public bool HasPerspective() => default;
        public int HlrQuality { get; set; }
        public MathTransform Orientation3 { get; set; }
        public void RemovePerspective() { }
        public void RotateAboutCenter(double xAngle, double yAngle) { }
        public double Scale2 { get; set; }
        public bool SetCameraByName(string name) => default;
        public void SetEyePoint(double[] p0) { }
        public bool SuppressWaitCursorDuringRedraw { get; set; }
        public MathTransform Transform { get; set; }
        public void TranslateBy(double x, double y) { }
        public MathVector Translation3 { get; set; }
        public void TurnBy(double xAngle, double yAngle) { }
        public void ZoomByFactor(double factor) { }
    }
    public partial class ModelViewManager
    {
        public Manipulator CreateManipulator(int p0, object handler) => default;
    }
    public partial class Mouse
    {
        public bool MoveXYZ(double p0, double p1, double p2, int temp) => default;
    }
    public partial class MultiJogLeader
    {
        public int GetLineCount() => default;
    }
    public partial class Note
    {
        public double Angle { get; set; }
        public dynamic GetAnnotation() => default;
        public double[] GetExtent() => default;
        public double GetHeight() => default;
        public int GetLineCount() => default;
        public void SetHeight(double value) { }
    }
    public partial class PackAndGo
    {
        public string AddPrefix { get; set; }
        public string AddSuffix { get; set; }
        public bool FlattenToSingleFolder { get; set; }
        public void GetDocumentNames(out object names) { names = default; }
        public bool IncludeDrawings { get; set; }
        public bool IncludeSimulationResults { get; set; }
        public bool IncludeSuppressed { get; set; }
        public bool IncludeToolboxComponents { get; set; }
        public void SetSaveToName(bool overrideNames, string saveToPath) { }
    }
    public partial class Parameter : IParameter
    {
    }
    public partial class PartDoc : ModelDoc2
    {
    }
    public partial class PlaneManipulator : Manipulator
    {
    }
    public partial class PropertyManagerPage2
    {
        public dynamic AddGroupBox(int iD, string caption, int options) => default;
        public PropertyManagerPageTab AddTab(int id, string caption, string bitmap, int options) => default;
        public void Close(bool okay) { }
        public bool EnableButton(int whichOne, bool enable) => default;
        public int GetFocus() => default;
        public bool SetFocus(int key) => default;
        public dynamic Show2(int options) => default;
    }
    public partial class PropertyManagerPageBitmap : PropertyManagerPageControl
    {
        public bool SetBitmapByName(string colorBitmap, string maskBitmap) => default;
        public bool SetStandardBitmap(int bitmap) => default;
    }
    public partial class PropertyManagerPageButton : PropertyManagerPageControl
    {
        public string Caption { get; set; }
    }
    public partial class PropertyManagerPageCheckbox : PropertyManagerPageControl
    {
        public bool Checked { get; set; }
    }
    public partial class PropertyManagerPageCombobox : PropertyManagerPageControl
    {
        public void AddItems(object texts) { }
        public void Clear() { }
        public short CurrentSelection { get; set; }
        public short DeleteItem(short item) => default;
    }
    public partial class PropertyManagerPageControl
    {
        public bool Enabled { get; set; }
        public short Left { get; set; }
        public short Top { get; set; }
        public bool Visible { get; set; }
        public short Width { get; set; }
    }
    public partial class PropertyManagerPageGroup
    {
        public dynamic AddControl2(int iD, short controlType, string caption, short leftAlign, int options, string tip) => default;
        public bool Checked { get; set; }
        public bool Expanded { get; set; }
    }
    public partial class PropertyManagerPageLabel : PropertyManagerPageControl
    {
        public string Caption { get; set; }
    }
    public partial class PropertyManagerPageListbox : PropertyManagerPageControl
    {
        public void AddItems(object texts) { }
        public short DeleteItem(short item) => default;
        public short[] GetSelectedItems() => default;
        public short Height { get; set; }
        public short InsertItem(short item, string text) => default;
        public int ItemCount { get; set; }
        public bool SetSelectedItem(short item, bool selected) => default;
        public int Style { get; set; }
    }
    public partial class PropertyManagerPageNumberbox : PropertyManagerPageControl
    {
        public void SetRange2(int units, double minimum, double maximum, bool inclusive, double increment, double fastIncr, double slowIncr) { }
        public void SetSliderParameters(int positionCount, int divisionCount) { }
        public int Style { get; set; }
        public double Value { get; set; }
    }
    public partial class PropertyManagerPageSelectionbox : PropertyManagerPageControl
    {
        public bool AllowMultipleSelectOfSameEntity { get; set; }
        public short Height { get; set; }
        public int ItemCount { get; set; }
        public void SetSelectionFocus() { }
        public bool SingleEntityOnly { get; set; }
        public int Style { get; set; }
    }
    public partial class PropertyManagerPageTab
    {
    }
    public partial class PropertyManagerPageTextbox : PropertyManagerPageControl
    {
        public string Text { get; set; }
    }
    public partial class RefPlane : Feature
    {
        public object CornerPoints { get; set; }
    }
    public partial class RefPoint : Feature
    {
        public MathPoint GetRefPoint() => default;
    }
    public partial class RenderMaterial
    {
        public bool AddEntity(object obj) => default;
        public double Ambient { get; set; }
        public double AnisotropicBias { get; set; }
        public double AnisotropicCylinderDistance { get; set; }
        public double AnisotropicFloorHeight { get; set; }
        public double Brightness { get; set; }
        public double BumpAmplitude { get; set; }
        public double BumpBlend { get; set; }
        public int BumpDetail { get; set; }
        public int BumpMap { get; set; }
        public double BumpRadius { get; set; }
        public double BumpRoughHigh { get; set; }
        public double BumpRoughLow { get; set; }
        public double BumpScale { get; set; }
        public double BumpSharpness { get; set; }
        public string BumpTextureFilename { get; set; }
        public bool BumpUseMappingScale { get; set; }
        public bool CausticsCast { get; set; }
        public bool CausticsReceive { get; set; }
        public int ColorForm { get; set; }
        public double DensityOfHoles { get; set; }
        public double Diffuse { get; set; }
        public double Direction1RotationAngle { get; set; }
        public double Direction2RotationAngle { get; set; }
        public bool DoubleSided { get; set; }
        public double Emission { get; set; }
        public string FileName { get; set; }
        public bool FitHeight { get; set; }
        public bool FitWidth { get; set; }
        public bool FixedAspectRatio { get; set; }
        public void GetCenterPoint2(out double x, out double y, out double z) { x = default; y = default; z = default; }
        public dynamic GetEntities() => default;
        public int GetEntitiesCount() => default;
        public object GetLinkedDisplayStates() => default;
        public void GetMaterialIds(out int r1, out int r2) { r1 = default; r2 = default; }
        public void GetUDirection2(out double x, out double y, out double z) { x = default; y = default; z = default; }
        public void GetVDirection2(out double x, out double y, out double z) { x = default; y = default; z = default; }
        public bool GlobalIlluminationCast { get; set; }
        public bool GlobalIlluminationReceive { get; set; }
        public double Glossy { get; set; }
        public double Height { get; set; }
        public bool HeightMirror { get; set; }
        public bool IgnoreMissingFile { get; set; }
        public int IlluminationShaderType { get; set; }
        public double IndexOfRefraction { get; set; }
        public bool LinkToFile { get; set; }
        public int MappingType { get; set; }
        public int MaterialID { get; set; }
        public double MetallicAmplitude { get; set; }
        public int MetallicFlakeMaterial { get; set; }
        public double MetallicMix { get; set; }
        public double MetallicRoughness { get; set; }
        public double MetallicScale { get; set; }
        public double NSamples { get; set; }
        public int ObjectAreaLight { get; set; }
        public double PatternScale { get; set; }
        public int PrimaryColor { get; set; }
        public int ProjectionReference { get; set; }
        public double Reflectivity { get; set; }
        public void RemoveAllEntities() { }
        public double RotationAngle { get; set; }
        public double Roughness { get; set; }
        public double RoundSharpEdges { get; set; }
        public int SecondaryColor { get; set; }
        public void SetCenterPoint2(double cX, double cY, double cZ) { }
        public void SetUDirection2(double uX, double uY, double uZ) { }
        public void SetVDirection2(double vX, double vY, double vZ) { }
        public double Specular { get; set; }
        public int SpecularColor { get; set; }
        public int TertiaryColor { get; set; }
        public string TextureFilename { get; set; }
        public string ToonShaderTextureFilename { get; set; }
        public double Translucency { get; set; }
        public double Transparency { get; set; }
        public int TransparencyMappingShaderType { get; set; }
        public double Width { get; set; }
        public bool WidthMirror { get; set; }
        public double XPosition { get; set; }
        public double YPosition { get; set; }
    }
    public partial class SelectData
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
    public partial class SelectionMgr
    {
        public bool EnableContourSelection { get; set; }
        public dynamic GetSelectByIdSpecification(object p0, out string selectionString, out string objectType, out int type3) { selectionString = default; objectType = default; type3 = default; return default; }
        public object GetSelectionPoint2(int index, int mark) => default;
        public void ResumeSelectionList() { }
        public void SuspendSelectionList() { }
    }
    public partial class Sheet
    {
        public string CustomPropertyView { get; set; }
        public bool FocusLocked { get; set; }
        public object GetProperties2() => default;
        public void GetSize(ref double width, ref double height) { }
        public dynamic GetTemplateName() => default;
        public object GetViews() => default;
        public dynamic ReturnTableAnnotations() => default;
        public void SetProperties2(int p0, int p1, double scale1, double scale2, bool firstAngle, double width, double height, bool sameCustomProperties) { }
        public void SetScale(double value, double p1, bool p2, bool p3) { }
        public bool SetZoneSizeDistribution(int p0, int rows, int cols) => default;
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
    public partial class Sketch : Feature
    {
        public int CheckFeatureUse(int p0, ref int openContoursCount, ref int closedContoursCount) => default;
        public dynamic GetReferenceEntity(ref int refEntityType) => default;
        public dynamic GetSketchContours() => default;
        public object GetSketchRegions() => default;
    }
    public partial class SketchArc : SketchSegment
    {
        public object GetCenterPoint2() => default;
        public object GetEndPoint2() => default;
        public object GetNormalVector() => default;
        public double GetRadius() => default;
        public int GetRotationDir() => default;
        public object GetStartPoint2() => default;
    }
    public partial class SketchContour
    {
        public dynamic GetSketchSegments() => default;
        public bool IsClosed() => default;
        public bool Select2(bool append, SelectData p1) => default;
    }
    public partial class SketchLine : SketchSegment
    {
    }
    public partial class SketchManager
    {
        public object CreateArc(double x, double y, double z, double x3, double y4, double z5, double x6, double y7, double z8, short direction) => default;
        public object CreateCircle(double x, double y, double z, double x3, double y4, double z5) => default;
        public object CreateCircleByRadius(double x, double y, double z, double radius) => default;
        public object CreateCornerRectangle(double x, double y, int p2, double x3, double y4, int p5) => default;
        public bool CreateSketchPlane(int p0, int p1, int p2) => default;
        public object PerimeterCircle(double x, double y, double x2, double y3, double x4, double y5) => default;
    }
    public partial class SketchPoint : Entity
    {
    }
    public partial class SketchRegion
    {
        public Loop2 GetFirstLoop() => default;
        public bool Select2(bool append, SelectData p1) => default;
    }
    public partial class SketchSegment : ISketchSegment
    {
        public dynamic GetCurve() => default;
    }
    public partial class SldWorks
    {
        public void Command(int p0, string[] p1) { }
        public object NewDocument(string templateName, int paperSize, int p2, int p3) => default;
    }
    public partial class SolidWorksUtilities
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
    public partial class SWScene
    {
        public bool AccurateEnvLighting { get; set; }
        public double AspectRatio { get; set; }
        public int BackgroundBottomGradientColor { get; set; }
        public double BackgroundBrightness { get; set; }
        public string BackgroundEnvImage { get; set; }
        public string BackgroundImage { get; set; }
        public int BackgroundTopGradientColor { get; set; }
        public int BackgroundType { get; set; }
        public bool DeleteFloorAppearance() => default;
        public double EnvironmentRotation { get; set; }
        public double EnvironmentSize { get; set; }
        public bool FitToSWWindow { get; set; }
        public bool FixedAspectRatio { get; set; }
        public bool FlattenFloor { get; set; }
        public int FloorAlignment { get; set; }
        public bool FloorAutoSize { get; set; }
        public double FloorDepth { get; set; }
        public bool FloorDirection { get; set; }
        public double FloorOffset { get; set; }
        public bool FloorOffsetDirection { get; set; }
        public bool FloorReflections { get; set; }
        public double FloorRotation { get; set; }
        public dynamic FloorSelection { get; set; }
        public bool FloorShadows { get; set; }
        public double FloorWidth { get; set; }
        public void GetFloorNormal(ref MathPoint sldworksPoint, ref MathVector sldworksVector) { }
        public void GetP2SFileName(ref string fileName) { }
        public double HorizonHeight { get; set; }
        public bool KeepBackground { get; set; }
        public bool Modify() => default;
        public bool OffsetToGeometry() => default;
        public double RenderingBrightness { get; set; }
        public double SceneReflectivity { get; set; }
    }
    public partial class TabAndSlotFeatureData
    {
        public object SelectionAddNewGroup() => default;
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
    public partial class TableAnnotation
    {
        public bool Anchored { get; set; }
        public int AnchorType { get; set; }
        public dynamic GetAnnotation() => default;
        public double[] Position { get; set; }
        public bool SaveAsText2(string path, string separator, bool includeHidden) => default;
    }
    public partial class Tessellation
    {
        public int IGetFaceFacets2(Face2 _face) => default;
    }
    public partial class TextFormat
    {
        public dynamic BackWards { get; set; }
        public dynamic Bold { get; set; }
        public dynamic CharHeight { get; set; }
        public dynamic CharHeightInPts { get; set; }
        public dynamic CharSpacingFactor { get; set; }
        public dynamic Escapement { get; set; }
        public dynamic Italic { get; set; }
        public dynamic LineLength { get; set; }
        public dynamic LineSpacing { get; set; }
        public dynamic ObliqueAngle { get; set; }
        public dynamic Strikeout { get; set; }
        public dynamic TypeFaceName { get; set; }
        public dynamic Underline { get; set; }
        public dynamic UpsideDown { get; set; }
        public dynamic Vertical { get; set; }
        public dynamic WidthFactor { get; set; }
    }
    public partial class Texture
    {
    }
    public partial class ThickenFeatureData
    {
    }
    public partial class TriadManipulator : Manipulator
    {
    }
    public partial class UserProgressBar
    {
    }
    public partial class UserUnit
    {
        public string ConvertToUserUnit(double value, bool p1, bool p2) => default;
    }
    public partial class Vertex : Entity
    {
    }
    public partial class View
    {
        public double BreakLineGap { get; set; }
        public bool FlipView { get; set; }
        public dynamic GetBaseView() => default;
        public int GetBreakLineCount2(out int code) { code = default; return default; }
        public object GetBreakLineInfo2() => default;
        public object GetBreakLines() => default;
        public object GetDisplayDimensions() => default;
        public dynamic GetFirstTableAnnotation() => default;
        public void GetKeepLinkedToBOM() { }
        public string GetName2() => default;
        public View GetNextView() => default;
        public string GetOrientationName() => default;
        public object GetOutline() => default;
        public Sketch GetSketch() => default;
        public int GetTableAnnotationCount() => default;
        public BomTableAnnotation InsertBomTable4(bool useAnchorPoint, double posX, double posY, int p3, int p4, string configuration, string tableTemplate, bool hidden, int p8, bool detailedCutList) => default;
        public object InsertBreak(int orientation, double start, double end, int p3) => default;
        public dynamic InsertBreak3(int p0, double min, double max, int p3, int shapeIntensity, bool breakSketchBlock) => default;
        public bool IsBroken() => default;
        public bool LinkParentConfiguration { get; set; }
        public MathTransform ModelToViewTransform { get; set; }
        public dynamic Position { get; set; }
        public string ReferencedConfiguration { get; set; }
        public dynamic ReferencedDocument { get; set; }
        public double ScaleDecimal { get; set; }
        public double[] ScaleRatio { get; set; }
        public bool SetDisplayMode3(bool p0, int p1, bool p2, bool p3) => default;
        public void SetName2(string value) { }
        public bool ShowSheetMetalBendNotes { get; set; }
        public int Type { get; set; }
        public bool UseParentScale { get; set; }
        public int UseSheetScale { get; set; }
    }
    public partial class WeldmentCutListFeature
    {
        public object GetTableAnnotations() => default;
    }
}
namespace SolidWorks.Interop.swconst
{
    public enum swConstraintType_e { swConstraintType_COINCIDENT }
    public enum swDeleteSelectionOptions_e { swDelete_Absorbed, swDelete_Children }
    public enum swDestroyNotifyType_e { swDestroyNotifyDestroy }
    public enum swDisplayStateOpts_e { swSpecifyDisplayState, swThisDisplayState }
    public enum swDwgPaperSizes_e {  }
    public enum swDwgTemplates_e {  }
    public enum swEndConditions_e { swEndCondBlind }
    public enum swExportDataFileType_e { swExportPdfData }
    public enum swFeatureEditStatus_e { swFeatureEdit_InEditing, swFeatureEdit_NonEditable }
    public enum swFeatureError_e {  }
    public enum swFileSaveWarning_e {  }
    public enum swHlrQuality_e { swPreciseHlr, swFastHlr }
    public enum swInConfigurationOpts_e { swThisConfiguration, swAllConfiguration, swSpecifyConfiguration }
    public enum swManipulatorType_e { swTriadManipulator, swDragArrowManipulator, swPlaneManipulator }
    public enum swMouseEventFlags_e { swMouseMove, swLeftDown, swLeftUp, swDoubleClick, swClick, swMouseEventFlagsSelectComponentsFilter }
    public enum swNeedRebuild_e { swNeedRebuild_False }
    public enum swRefPlaneReferenceConstraints_e { swRefPlaneReferenceConstraint_Angle, swRefPlaneReferenceConstraint_OptionFlip }
    public enum swSaveAsVersion_e { swSaveAsCurrentVersion }
    public enum swSelectOption_e { swSelectOptionDefault }
    public enum swSetValueInConfiguration_e { swSetValue_InThisConfiguration }
    public enum swSetValueReturnStatus_e { swSetValue_Successful }
    public enum swSketchCheckFeatureProfileUsage_e {  }
    public enum swSketchCheckFeatureStatus_e {  }
    public enum swStandardViews_e { swFrontView }
    public enum swThinWallSideType_e { swThinWallMidPlane }
    public enum swUserPreferenceDoubleValue_e { swDetailingArrowWidth, swDetailingArrowLength, swDetailingArrowHeight }
    public enum swUserPreferenceOption_e { swDetailingNoOptionSpecified }
    public enum swUserPreferenceStringValue_e { swDefaultTemplatePart, swDefaultTemplateAssembly, swDefaultTemplateDrawing }
    public enum swUserPreferenceToggle_e { swImageQualityApplyToAllReferencedPartDocs, swViewDisplayHideAllTypes }
    public enum swViewDisplayMode_e { swViewDisplayMode_Wireframe, swViewDisplayMode_HiddenLinesRemoved, swViewDisplayMode_HiddenLinesGrayed, swViewDisplayMode_Shaded, swViewDisplayMode_ShadedWithEdges, swViewDisplayMode_ShadedCurvatureOn, swViewDisplayMode_ShadedCurvatureOFF, swViewDisplayMode_StripesOn, swViewDisplayMode_StripesOff, swViewDisplayMode_PerspectiveOn, swViewDisplayMode_PerspectiveOff, swViewDisplayMode_Faceted, swViewDisplayMode_IntegratedPreview }
    public enum swVisibilityState_e { swVisibilityStateShown }
    public enum swWindowState_e { swWindowNormal, swWindowMinimized, swWindowMaximized }
}
namespace SolidWorks.Interop.swdocumentmgr
{
    public partial class ISwDMDocument
    {
    }
    public partial class ISwDMSearchOption
    {
        public void AddSearchPath(string rootFolder) { }
        public void ClearAllSearchPaths() { }
        public object GetAllSearchPaths() => default;
        public void RemoveSearchPath(string path) { }
        public int SearchFilters { get; set; }
    }
    public partial class SwDMApplication
    {
        public SwDMSearchOption GetSearchOptionObject() => default;
    }
    public partial class SwDMApplication2 : SwDMApplication
    {
        public object GetDocument(string documentPath, SwDmDocumentType docType, bool openReadOnly, out SwDmDocumentOpenError nRetVal) { nRetVal = default; return default; }
    }
    public partial class SwDMClassFactoryClass
    {
    }
    public partial class SwDMComponent9
    {
        public int ConfigurationID { get; set; }
        public string ConfigurationName { get; set; }
        public SwDmDocumentType DocumentType { get; set; }
        public int ExcludeFromBOM { get; set; }
        public dynamic GetDocument2(bool p0, object p1, out dynamic status) { status = default; return default; }
        public int GetID() => default;
        public bool IsEnvelope() => default;
        public bool IsHidden() => default;
        public bool IsSuppressed() => default;
        public bool IsVirtual { get; set; }
        public string Name2 { get; set; }
        public string PathName { get; set; }
        public bool Replace(string fileName, string configurationName, bool reattachMates) => default;
        public string SelectName { get; set; }
        public object Transform { get; set; }
    }
    public partial class SwDMConfiguration14
    {
        public bool AddCustomProperty(string fieldName, SwDmCustomInfoType p1, string value) => default;
        public string AlternateName2 { get; set; }
        public int BOMPartNoSource { get; set; }
        public string Comment2 { get; set; }
        public bool Delete { get; set; }
        public bool DeleteCustomProperty(string fieldName) => default;
        public string Description { get; set; }
        public void GetAllCustomPropertyNamesAndValues(out dynamic propNames, out dynamic propTypes, out dynamic linkedTo, out dynamic resValues) { propNames = default; propTypes = default; linkedTo = default; resValues = default; }
        public object GetComponents() => default;
        public string GetCustomProperty(string fieldName, out dynamic ctype) { ctype = default; return default; }
        public string GetCustomProperty2(string fieldName, out dynamic ctype) { ctype = default; return default; }
        public object GetCustomPropertyNames() => default;
        public string GetCustomPropertyValues(string fieldName, out dynamic ctype, out string linkedTo) { ctype = default; linkedTo = default; return default; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string PartitionStreamName { get; set; }
        public string PreviewPNGStreamName { get; set; }
        public string PreviewStreamName { get; set; }
        public int ShowChildComponentsInBOM { get; set; }
        public string StreamName { get; set; }
        public int type { get; set; }
    }
    public enum SwDmCustomInfoType { swDmCustomInfoText }
    public partial class SwDMDocument20 : ISwDMDocument
    {
        public bool AddCustomProperty(string name, SwDmCustomInfoType swDmCustomInfoText, object value) => default;
        public object Application { get; set; }
        public void CloseDoc() { }
        public dynamic ConfigurationManager { get; set; }
        public bool DeleteCustomProperty(string name) => default;
        public string FullName { get; set; }
        public void GetAllCustomPropertyNamesAndValues(out object names, out object types, out object links, out object values) { names = default; types = default; links = default; values = default; }
        public object GetAllExternalReferences(SwDMSearchOption options) => default;
        public string GetCustomProperty(string fieldName, ref SwDmCustomInfoType cType) => default;
        public dynamic GetCustomProperty2(string oldName, out SwDmCustomInfoType cType) { cType = default; return default; }
        public int GetCustomPropertyCount() => default;
        public object GetCustomPropertyNames() => default;
        public dynamic GetCustomPropertyValues(string pn, out SwDmCustomInfoType proptype, out string propref) { proptype = default; propref = default; return default; }
        public object GetSheets() => default;
        public void ReplaceReference(string original, string replacementReference) { }
        public dynamic Save() => default;
        public SwDmDocumentSaveError SaveAs(string path) => default;
        public object WhereUsed(object options) => default;
    }
    public enum SwDmDocumentOpenError { swDmDocumentOpenErrorNone }
    public enum SwDmDocumentSaveError { swDmDocumentSaveErrorFail, swDmDocumentSaveErrorReadOnly, swDmDocumentSaveErrorNone }
    public enum SwDmDocumentType { swDmDocumentPart, swDmDocumentAssembly, swDmDocumentDrawing, swDmDocumentUnknown }
    public partial class SwDMSearchOption : ISwDMSearchOption
    {
    }
    public partial class SwDMSearchOptionClass : SwDMSearchOption
    {
    }
    public partial class SwDMSheet4
    {
        public object GetViews() => default;
        public string Name { get; set; }
    }
    public partial class SwDMView2
    {
        public string Name { get; set; }
        public string ReferencedConfiguration { get; set; }
        public string ReferencedDocument { get; set; }
        public string SheetName { get; set; }
    }
}
namespace SolidWorks.Interop.swmotionstudy
{
    public partial class MotionStudy
    {
        public bool Activate() => default;
        public bool Calculate() => default;
        public double GetDuration() => default;
        public dynamic GetProperties(int swStudyType) => default;
        public double GetTime() => default;
        public bool IsActive { get; set; }
        public bool IsPlaying { get; set; }
        public string Name { get; set; }
        public int PlayMode { get; set; }
        public void SetFireOutputTimeStepEvents(bool fireOutputEvents) { }
        public bool SetTime(double time) => default;
        public int StudyType { get; set; }
    }
    public partial class MotionStudyManager
    {
        public bool ActivateMotionStudy(string motionStudyName) => default;
        public MotionStudy GetMotionStudy(string motionStudyName) => default;
        public int GetMotionStudyCount() => default;
        public object GetMotionStudyNames() => default;
    }
}
