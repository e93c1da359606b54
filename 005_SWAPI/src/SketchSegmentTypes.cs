/*
 * Wraps native sketch arcs, lines and contours. Arcs and lines derive from SketchSegment and each
 * builds a text id from the segment type name, the sketch name and the two parts of _id. Their
 * point getters fetch a native SketchPoint, throw SWAPIException when it is missing, and convert
 * it; the global variants pass it through the owning Sketch's MathUtility. SketchContour is a
 * selectable wrapper that keeps the owning Sketch, hands it to the segments it lists, and disposes
 * it when the contour is disposed.
 */
using System;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SystemEx;

namespace SW_API
{
    public class SketchArc : SketchSegment
    {
        /// <summary>
        /// Typed native arc, held next to the base segment object so arc calls need no cast.
        /// </summary>
        internal SolidWorks.Interop.sldworks.SketchArc _sketchArc;

        internal SketchArc(SolidWorks.Interop.sldworks.SketchArc sketchArc, Sketch sketch)
            : base(sketchArc as SolidWorks.Interop.sldworks.SketchSegment, sketch)
        {
            _sketchArc = sketchArc;
            // Built as type name, sketch name and both _id parts joined with a separator, e.g.
            // ids 1 and 23 give "swSketchARC-Sketch1-1-23".
            _uniqueId = $"{Enum.GetName(typeof(swSketchSegments_e), swSketchSegments_e.swSketchARC)}-{Sketch.Name}-{Convert.ToString(_id[0]) + "-" + Convert.ToString(_id[1])}";
        }

        /// <summary>
        /// Unlike CenterGlobalPoint, this converts the point directly with ToVector3 and does not
        /// go through MathUtility.
        /// </summary>
        public Vector3 CenterPoint
        {
            get
            {
                var sketchPoint = _sketchArc.GetCenterPoint2() as SolidWorks.Interop.sldworks.SketchPoint;
                if (sketchPoint == null)
                {
                    throw new SWAPIException("Failed  to retrieve SketchArc center point!");
                }

                return sketchPoint.ToVector3();
            }
        }

        public Vector3 CenterGlobalPoint
        {
            get
            {
                var sketchPoint = _sketchArc.GetCenterPoint2() as SolidWorks.Interop.sldworks.SketchPoint;
                if (sketchPoint == null)
                {
                    throw new SWAPIException("Failed  to retrieve SketchArc center point!");
                }

                // Reaches the same MathUtility as the other getters, but through the application
                // instance directly.
                return _sketch.SWInstance.MathUtility.ToGlobalPoint(sketchPoint);
            }
        }

        public Vector3 StartGlobalPoint
        {
            get
            {
                var sketchPoint = _sketchArc.GetStartPoint2() as SolidWorks.Interop.sldworks.SketchPoint;
                if (sketchPoint == null)
                {
                    throw new SWAPIException("Failed  to retrieve SketchArc start point!");
                }

                return _sketch.MathUtility.ToGlobalPoint(sketchPoint);
            }
        }

        public Vector3 EndGlobalPoint
        {
            get
            {
                var sketchPoint = _sketchArc.GetEndPoint2() as SolidWorks.Interop.sldworks.SketchPoint;
                if (sketchPoint == null)
                {
                    throw new SWAPIException("Failed  to retrieve SketchArc end point!");
                }

                return _sketch.MathUtility.ToGlobalPoint(sketchPoint);
            }
        }

        public Vector3 NormalVector
        {
            get
            {
                // The normal is read as double[]; a result of any other type becomes null and
                // throws.
                var sketchNormal = _sketchArc.GetNormalVector() as double[];
                if (sketchNormal == null)
                {
                    throw new SWAPIException("Failed  to retrieve SketchArc normal vector!");
                }

                return sketchNormal.ToVector3();
            }
        }

        public double Radius
        {
            get
            {
                return _sketchArc.GetRadius();
            }
        }

        /// <summary>
        /// Returns the API's integer direction code without mapping it.
        /// </summary>
        public int RotationDirection
        {
            get
            {
                return _sketchArc.GetRotationDir();
            }
        }
    }

    public class SketchContour : SWSelectableObject
    {
        protected Sketch _sketch;

        /// <summary>
        /// Read from the base ComObject on every access rather than stored, so it is null if the
        /// base holds a different type.
        /// </summary>
        internal SolidWorks.Interop.sldworks.SketchContour _contour { get { return ComObject as SolidWorks.Interop.sldworks.SketchContour; } }

        internal SketchContour(SolidWorks.Interop.sldworks.SketchContour contour, Sketch sketch)
            : base(contour, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _sketch = sketch;
        }

        public bool IsClosed
        {
            get
            {
                return _contour.IsClosed();
            }
        }

        public Sketch Sketch
        {
            get
            {
                return _sketch;
            }
        }

        /// <summary>
        /// The append flag and selectData are handed to SW_Select; any failure is rethrown as
        /// SWAPIException.
        /// </summary>
        public override bool Select(bool append, SelectData selectData)
        {
            try
            {
                return _contour.SW_Select(append, selectData);
            }
            catch (Exception e)
            {
                throw new SWAPIException("Select failed!", e);
            }
        }

        public System.Collections.Generic.List<SketchSegment> GetSketchSegmetns()
        {
            var sketchSegments = new System.Collections.Generic.List<SketchSegment>();

            var skSegments = _contour.GetSketchSegments();

            if (skSegments == null)
            {
                return sketchSegments;
            }

            // Elements that aren't SketchSegment are skipped and the loop goes on, unlike
            // Sketch.GetSketchSegments, which stops at the first one.
            foreach (var skSegment in skSegments)
            {
                var sldSketchSegment = skSegment as SolidWorks.Interop.sldworks.SketchSegment;

                if (sldSketchSegment != null)
                {
                    // Each entry is a base SketchSegment, not a SketchArc or SketchLine, so arc
                    // and line members aren't available from this list.
                    SketchSegment sketchSeg = new SketchSegment(sldSketchSegment, _sketch);
                    sketchSegments.Add(sketchSeg);
                }
            }
            return sketchSegments;
        }

        /// <summary>
        /// Disposing a contour also disposes the Sketch given to its constructor; the field is
        /// cleared before the base releases the contour itself.
        /// </summary>
        public override void Dispose()
        {
            _sketch.Dispose();
            _sketch = null;
            base.Dispose();
        }
    }

    public class SketchLine : SketchSegment
    {
        /// <summary>
        /// Typed native line; the base keeps the same object as a segment.
        /// </summary>
        internal SolidWorks.Interop.sldworks.SketchLine _sketchLine;

        internal SketchLine(SolidWorks.Interop.sldworks.SketchLine sketchLine, Sketch sketch)
            : base(sketchLine as SolidWorks.Interop.sldworks.SketchSegment, sketch)
        {
            _sketchLine = sketchLine;
            // Same format as the arc id, e.g. ids 4 and 5 give "swSketchLINE-Sketch1-4-5".
            _uniqueId = $"{Enum.GetName(typeof(swSketchSegments_e), swSketchSegments_e.swSketchLINE)}-{Sketch.Name}-{Convert.ToString(_id[0]) + "-" + Convert.ToString(_id[1])}";
        }

        /// <summary>
        /// The start point is converted by ToGlobalPoint through the owning Sketch's MathUtility,
        /// as for arcs.
        /// </summary>
        public Vector3 StartGlobalPoint
        {
            get
            {
                var sketchPoint = _sketchLine.GetStartPoint2() as SolidWorks.Interop.sldworks.SketchPoint;
                if (sketchPoint == null)
                {
                    throw new SWAPIException("Failed  to retrieve SketchLine start point!");
                }

                return _sketch.MathUtility.ToGlobalPoint(sketchPoint);
            }
        }

        /// <summary>
        /// Same path as StartGlobalPoint, but it reads GetEndPoint2.
        /// </summary>
        public Vector3 EndGlobalPoint
        {
            get
            {
                var sketchPoint = _sketchLine.GetEndPoint2() as SolidWorks.Interop.sldworks.SketchPoint;
                if (sketchPoint == null)
                {
                    throw new SWAPIException("Failed  to retrieve SketchLine end point!");
                }

                return _sketch.MathUtility.ToGlobalPoint(sketchPoint);
            }
        }
    }
}
