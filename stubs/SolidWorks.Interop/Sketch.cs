// Stands in for the CAD host's sketches (SolidWorks.Interop.sldworks): a sketch is a feature holding points
// and segments with coordinates; line lengths are computed from their end points. A DXF import reads its lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.sldworks
{
    public partial class Sketch
    {
        public bool Is3DSketch { get; set; }
        /// <summary>The plane the sketch lies on, if it was placed on one.</summary>
        internal RefPlane Plane;
        public List<SketchPoint> Points { get; } = new List<SketchPoint>();
        public List<SketchSegment> Segments { get; } = new List<SketchSegment>();
        /// <summary>Model to sketch coordinates (identity: sketch planes are not modelled).</summary>
        public MathTransform ModelToSketchTransform { get; set; } = new MathTransform();

        public bool Is3D() => Is3DSketch;
        public dynamic GetSketchPoints2() => Points.Cast<object>().ToArray();
        public dynamic GetSketchSegments() => Segments.Cast<object>().ToArray();

        /// <summary>
        /// 0 when the lines form closed outlines only, else 1. Lines meeting at an end belong to one contour, which is
        /// closed when each of its ends is shared by two lines.
        /// </summary>
        public int CheckFeatureUse(int p0, ref int openContoursCount, ref int closedContoursCount)
        {
            // The feature type p0 is ignored and only lines are counted, so arcs never join or
            // close a contour here; the host checks the whole sketch against the feature type it
            // is given. Ends are rounded to 9 decimals before matching: a triangle of three lines
            // shares each rounded end between two lines, making one closed contour and a result of
            // 0.
            openContoursCount = closedContoursCount = 0;
            var left = Segments.OfType<SketchLine>().Select(l => new[] { l.Start, l.End }.Select(p => $"{Math.Round(p.X, 9)} {Math.Round(p.Y, 9)} {Math.Round(p.Z, 9)}").ToArray()).ToList();
            while (left.Count > 0)
            {
                var contour = new List<string[]> { left[0] };
                left.RemoveAt(0);
                for (int i = 0; i < contour.Count; i++)
                    foreach (var line in left.Where(l => l.Intersect(contour[i]).Any()).ToList()) { contour.Add(line); left.Remove(line); }
                if (contour.SelectMany(l => l).GroupBy(e => e).All(g => g.Count() == 2)) closedContoursCount++; else openContoursCount++;
            }
            return openContoursCount == 0 && closedContoursCount > 0 ? 0 : 1;
        }

        public dynamic GetReferenceEntity(ref int refEntityType)
        {
            refEntityType = (int)(Plane == null ? swSelectType_e.swSelNOTHING : swSelectType_e.swSelDATUMPLANES);
            return Plane;
        }

        internal SketchPoint AddPoint(double x, double y, double z)
        {
            var p = new SketchPoint { X = x, Y = y, Z = z, Sketch = this, Document = Document, Id = Points.Count + Segments.Count + 1 };
            Points.Add(p);
            return p;
        }
    }

    public partial class SketchManager
    {
        readonly ModelDoc2 _doc;
        internal SketchManager(ModelDoc2 doc) { _doc = doc; }

        public Sketch ActiveSketch { get; private set; }
        public bool AddToDB { get; set; }
        public bool DisplayWhenAdded { get; set; } = true;

        void Toggle(bool open, bool is3D)
        {
            if (!open) { ActiveSketch = null; return; }
            int n = 1;
            string baseName = is3D ? "3DSketch" : "Sketch";
            while (_doc.FeatureByName(baseName + n) != null) n++;
            ActiveSketch = _doc.AddFeature(new Sketch { Name = baseName + n, TypeName = is3D ? "3DProfileFeature" : "ProfileFeature", Is3DSketch = is3D });
        }

        /// <summary>true opens a new sketch, false closes the open one.</summary>
        public void InsertSketch(bool open) => Toggle(open && ActiveSketch == null, false);
        public void Insert3DSketch(bool open) => Toggle(open && ActiveSketch == null, true);

        public SketchPoint CreatePoint(double x, double y, double z) => ActiveSketch?.AddPoint(x, y, z);

        public SketchSegment CreateLine(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            if (ActiveSketch == null)
                return null;
            var line = new SketchLine { Sketch = ActiveSketch, Document = _doc, Start = ActiveSketch.AddPoint(x1, y1, z1), End = ActiveSketch.AddPoint(x2, y2, z2) };
            line.Id = ActiveSketch.Points.Count + ActiveSketch.Segments.Count + 1;
            ActiveSketch.Segments.Add(line);
            return line;
        }
    }

    public partial class FeatureManager
    {
        /// <summary>
        /// Imports the LINE entities of a DXF file as a sketch on the selected plane; the file's coordinates are taken
        /// in millimetres, the import data's default unit.
        /// </summary>
        public dynamic InsertDwgOrDxfFile2(string filePath, ImportDxfDwgData _data)
        {
            // The import data is ignored and only LINE entities are read, each coordinate divided
            // by 1000, whereas the host imports the drawing's entities as the import data directs.
            var plane = Selected<RefPlane>().FirstOrDefault(p => p.U != null);
            if (plane == null || !File.Exists(filePath))
                return null;
            var sketch = Add(new Sketch { Plane = plane }, "ProfileFeature", "Sketch");
            // Group codes and values alternate; a LINE runs from (10, 20) to (11, 21).
            var lines = File.ReadAllLines(filePath).Select(l => l.Trim()).ToArray();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (lines[i] != "0" || lines[i + 1] != "LINE")
                    continue;
                var v = new Dictionary<string, double>();
                for (int j = i + 2; j + 1 < lines.Length && lines[j] != "0"; j += 2)
                    v[lines[j]] = double.TryParse(lines[j + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d / 1000 : 0;
                double[] a = plane.At(v["10"], v["20"]), b = plane.At(v["11"], v["21"]);
                var line = new SketchLine { Sketch = sketch, Document = _doc, Start = sketch.AddPoint(a[0], a[1], a[2]), End = sketch.AddPoint(b[0], b[1], b[2]) };
                line.Id = sketch.Points.Count + sketch.Segments.Count + 1;
                sketch.Segments.Add(line);
            }
            return sketch;
        }
    }

    public partial class SketchPoint
    {
        internal override swSelectType_e SelectType => swSelectType_e.swSelSKETCHPOINTS;
        internal int Id;
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public Sketch Sketch { get; set; }
        public Sketch GetSketch() => Sketch;
        /// <summary>The point's two-part id.</summary>
        public object GetID() => new[] { 0, Id };
    }

    public partial class ISketchSegment
    {
        internal override swSelectType_e SelectType => swSelectType_e.swSelSKETCHSEGS;

        /// <summary>The host's segment type: 0 line, 1 arc.</summary>
        public new int GetType() => (int)(this is SketchLine ? swSketchSegments_e.swSketchLINE : swSketchSegments_e.swSketchARC);
    }

    public partial class SketchSegment
    {
        internal int Id;
        public Sketch Sketch { get; set; }
        public bool ConstructionGeometry { get; set; }
        public string Layer { get; set; }
        public Sketch GetSketch() => Sketch;
        public object GetID() => new[] { 1, Id };
        /// <summary>
        /// An arc's length reads 0 here, since SketchArc does not override this, while the host
        /// returns the length of any segment.
        /// </summary>
        public virtual double GetLength() => 0;
    }

    public partial class SketchLine
    {
        public SketchPoint Start { get; set; }
        public SketchPoint End { get; set; }
        public object GetStartPoint2() => Start;
        public object GetEndPoint2() => End;
        public override double GetLength() => Math.Sqrt(Math.Pow(End.X - Start.X, 2) + Math.Pow(End.Y - Start.Y, 2) + Math.Pow(End.Z - Start.Z, 2));
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class ISketchSegment : Entity
    {
        public bool ConstructionGeometry { get; set; }
    }
    public partial class Sketch : Feature
    {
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
}
