// Stands in for the CAD host's drawing contents (SolidWorks.Interop.sldworks): sheets, views, annotations,
// notes, tables and dimensions. Modelled: the sheet names (Documents.cs) and the cells of tables, which
// weldment cut-list table features hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;

namespace SolidWorks.Interop.sldworks
{
    /// <summary>A table: its rows of cell texts.</summary>
    public partial class TableAnnotation
    {
        public List<string[]> Rows { get; } = new List<string[]>();

        /// <summary>Writes the cells: to an .xlsx file as a workbook, to other files as lines split by the separator (a tab when empty).</summary>
        public bool SaveAsText2(string path, string separator, bool includeHidden)
        {
            // The includeHidden argument is never read, so every row and cell is written; the
            // host's SaveAsText2 leaves hidden rows and columns out when it is false.
            try
            {
                if (Path.GetExtension(path).ToLowerInvariant() != ".xlsx")
                {
                    File.WriteAllLines(path, Rows.Select(r => string.Join(string.IsNullOrEmpty(separator) ? "\t" : separator, r)));
                    return true;
                }
                var book = new XSSFWorkbook();
                var sheet = book.CreateSheet();
                for (int r = 0; r < Rows.Count; r++)
                    for (int c = 0; c < Rows[r].Length; c++)
                        (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(Rows[r][c]);
                using (var file = File.Create(path))
                    book.Write(file);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }

    /// <summary>A weldment cut-list table feature (a feature's Definition): the tables it placed.</summary>
    public partial class WeldmentCutListFeature
    {
        public List<TableAnnotation> Tables { get; } = new List<TableAnnotation>();
        public object GetTableAnnotations() => Tables.Cast<object>().ToArray();
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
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
        /// <summary>
        /// Always gives null in this stub, unlike the host, which gives the sheet itself as the
        /// first view and the drawing views after it through GetNextView.
        /// </summary>
        public View GetFirstView() => default;
        public object GetViews() => default;
        public object InsertModelAnnotations3(int p0, int p1, bool allViews, bool duplicataDims, bool hiddenFeatureDims, bool usePlacemantInSketch) => default;
        public bool PasteSheet(int p0, int p1) => default;
        public bool ReplaceViewModel(string newModelPath, object[] views, object[] instances) => default;
        public bool SetupSheet6(string name, int p1, int p2, double scale1, double scale2, bool firstAngle, object sheetTemplateName, double width, double height, string viewName, bool p10, int p11, int p12, int p13, int p14, int p15, int p16) => default;
        public void UnBreakView() { }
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
    public partial class Sheet
    {
        public string CustomPropertyView { get; set; }
        public bool FocusLocked { get; set; }
        public object GetProperties2() => default;
        /// <summary>
        /// Leaves width and height as the caller passed them in this stub, where the host sets them
        /// to the sheet's size in metres.
        /// </summary>
        public void GetSize(ref double width, ref double height) { }
        public dynamic GetTemplateName() => default;
        public object GetViews() => default;
        public dynamic ReturnTableAnnotations() => default;
        public void SetProperties2(int p0, int p1, double scale1, double scale2, bool firstAngle, double width, double height, bool sameCustomProperties) { }
        public void SetScale(double value, double p1, bool p2, bool p3) { }
        public bool SetZoneSizeDistribution(int p0, int rows, int cols) => default;
    }
    public partial class TableAnnotation
    {
        public bool Anchored { get; set; }
        public int AnchorType { get; set; }
        public dynamic GetAnnotation() => default;
        public double[] Position { get; set; }
        public int Type { get; set; }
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
}
