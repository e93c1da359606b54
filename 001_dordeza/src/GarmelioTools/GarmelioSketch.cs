/*
 * Converts a host sketch into an XML-serializable graph of points, segments and contours that
 * refer to each other by generated names. FromSwSketch hands each contour to AddContour, which
 * adds its segments through AddSegment and records the names returned. AddSegment turns lines and
 * arcs into named records whose endpoints go through AddPoint. AddPoint scales coordinates, by
 * 1000 by default, and reuses an existing point with equal coordinates, so contours that touch
 * share point names. Serialize and Deserialize write and read the whole graph with XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using SystemEx;
using SW_API;

namespace dordeza.GarmelioTools
{
    [XmlRoot("Sketch")]
    public class GarmelioSketch
    {
        public string Name {
            get; set;
        }


        /// <summary>
        /// XmlElement on a list writes each item as a repeated SketchSegment element directly under
        /// Sketch, with no wrapping list element; the two lists below follow the same rule.
        /// </summary>
        [XmlElement("SketchSegment")]
        public List<GarmelioSketchSegment> SketchSegments {
            get; set;
        } = new List<GarmelioSketchSegment>();

        [XmlElement("SketchContour")]
        public List<GarmelioSketchContour> SketchContours { get; set; } = new List<GarmelioSketchContour>();

        [XmlElement("SketchPoint")]
        public List<GarmelioSketchPoint> SketchPoints { get; set; } = new List<GarmelioSketchPoint>();

        public GarmelioSketch()
        {

        }
        /// <summary>
        /// Name is not set here, so it stays null after conversion unless the caller assigns it.
        /// </summary>
        public static GarmelioSketch FromSwSketch(SW_API.Sketch swSketch)
        {
            var garmelioSketch = new GarmelioSketch();
            foreach (var swContour in swSketch.GetSketchContours())
            {
                garmelioSketch.AddContour(swContour);
            }
            return garmelioSketch;
        }

        public void AddContour(SW_API.SketchContour swContour)
        {
            var garmelioContour = new GarmelioSketchContour();
            // Refs keep the host's segment order, and each ref is the name AddSegment returned.
            foreach (var seg in swContour.GetSketchSegmetns())
            {
                var segID = AddSegment(seg);
                garmelioContour.SketchSegmentRefs.Add(segID);
            }
            this.SketchContours.Add(garmelioContour);

        }

        /// <summary>
        /// Returns the new segment's name. Names come from the segment count before the add, and
        /// lines and arcs share that count, so names stay unique: after one line, the next arc is
        /// "Arc-1". Unsupported types throw before any point is added.
        /// </summary>
        public string AddSegment(SW_API.SketchSegment swSegment)
        {
            switch (swSegment.Type)
            {
                case SW_API.SketchSegments.LINE:
                    var swLine = swSegment.AsLine();
                    var linePtStart = AddPoint(swLine.StartGlobalPoint);
                    var linePtEnd = AddPoint(swLine.EndGlobalPoint);
                    var garmelioLine = new GarmelioSketchLine();

                    garmelioLine.Name = $"Line-{this.SketchSegments.Count}";
                    garmelioLine.StartPointRef = linePtStart;
                    garmelioLine.EndPointRef = linePtEnd;
                    this.SketchSegments.Add(garmelioLine);
                    return garmelioLine.Name;

                case SW_API.SketchSegments.ARC:
                    var swArc = swSegment.AsArc();
                    var arcStart = AddPoint(swArc.StartGlobalPoint);
                    var arcEnd = AddPoint(swArc.EndGlobalPoint);
                    var arcCenter = AddPoint(swArc.CenterGlobalPoint);
                    // The host gives -1 for an arc that runs clockwise.
                    bool invert = swArc.RotationDirection == -1;
                    var garmelioArc = new GarmelioSketchArc();
                    garmelioArc.Name = $"Arc-{this.SketchSegments.Count}";
                    garmelioArc.StartPointRef = arcStart;
                    garmelioArc.EndPointRef = arcEnd;
                    garmelioArc.CenterPointRef = arcCenter;
                    garmelioArc.invert = invert;
                    this.SketchSegments.Add(garmelioArc);
                    return garmelioArc.Name;
            }

            throw new NotImplementedException($"Segment type {swSegment.Type} is not supported yet.");
        }

        /// <summary>
        /// The name is built before the duplicate check; a matching point discards it and returns
        /// the existing name, so names stay contiguous. Example: (0.002, 0, 0) becomes (2, 0, 0)
        /// and is named "P0", and a later call with the same input returns "P0" again. Matching
        /// uses exact double equality, so coordinates that differ only by rounding become separate
        /// points.
        /// </summary>
        public string AddPoint(Vector3 point, int factor = 1000)
        {
            var garmelioPoint = new GarmelioSketchPoint();
            garmelioPoint.Name = $"P{this.SketchPoints.Count}";
            garmelioPoint.X = (point.X) * factor;
            garmelioPoint.Y = (point.Y) * factor;
            garmelioPoint.Z = (point.Z) * factor;
            var existingPt = SketchPoints.Find(p => p.Equals(garmelioPoint));
            if (existingPt != null)
            {
                return existingPt.Name;
            }
            this.SketchPoints.Add(garmelioPoint);
            return garmelioPoint.Name;
        }

        public void Serialize(string path, Type[] overrides = null)
        {
            try
            {
                // The types in overrides are passed to XmlSerializer as extra known types.
                var ser = new XmlSerializer(typeof(GarmelioSketch), overrides);
                // FileMode.Create replaces any existing file at path.
                using (var writer = new FileStream(path, FileMode.Create))
                {

                    ser.Serialize(writer, this);
                }
            }
            catch (Exception ex)
            {
                // The original exception, such as an IOException, is kept as the inner exception.
                throw new Exception($"Serialize failed!", ex);
            }
        }

        public static GarmelioSketch Deserialize(string path, Type[] overrides = null)
        {
            try
            {
                // FileMode.Open throws if the file is missing; that failure, like a parse error,
                // is wrapped as "Deserialize failed!".
                using (var stream = new FileStream(path, FileMode.Open))
                {
                    var xmlSer = new XmlSerializer(typeof(GarmelioSketch), overrides);
                    return (GarmelioSketch)xmlSer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Deserialize failed!", ex);
            }
        }
    }
    [Serializable]
    public class GarmelioSketchContour
    {
        [XmlElement("SketchSegmentRef")]
        public List<string> SketchSegmentRefs { get; set; } = new List<string>();

        public GarmelioSketchContour()
        {

        }
    }
    [Serializable]
    public class GarmelioSketchPoint
    {
        public string Name { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public GarmelioSketchPoint()
        {

        }

        /// <summary>
        /// Equality compares X, Y and Z exactly and ignores Name, which lets AddPoint find a point
        /// by its coordinates alone.
        /// </summary>
        public override bool Equals(object other)
        {
            var other2 = other as GarmelioSketchPoint;

            if (other2 == null)
            {
                return false;
            }
            if (this.X != other2.X || this.Y != other2.Y || this.Z != other2.Z)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }
    /// <summary>
    /// XmlInclude lets the serializer write and read Line and Arc objects held in a list of the
    /// base type, marking each element with its type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(GarmelioSketchLine))]
    [XmlInclude(typeof(GarmelioSketchArc))]
    public class GarmelioSketchSegment
    {
        public string Name { get; set; }
        public GarmelioSketchSegment()
        {

        }
    }

    [Serializable]
    public class GarmelioSketchLine : GarmelioSketchSegment
    {
        public string StartPointRef { get; set; }
        public string EndPointRef { get; set; }

        public GarmelioSketchLine()
        {

        }
    }
    [Serializable]
    public class GarmelioSketchArc : GarmelioSketchSegment
    {
        public string StartPointRef { get; set; }
        public string EndPointRef { get; set; }
        public string CenterPointRef { get; set; }
        /// <summary>
        /// True when the host reported the arc's rotation direction as -1.
        /// </summary>
        public bool invert { get; set; }
        public GarmelioSketchArc()
        {

        }
    }
}
