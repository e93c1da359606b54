/*
 * Wraps a SolidWorks sketch as a Feature, keeping the native sketch, the SldWorks instance and the
 * RefPlane the sketch lies on. Two constructors take that plane from the caller; the other two ask
 * the sketch for its reference entity and accept only a datum plane. The query methods turn the
 * native contour, region and segment results into wrapper lists, and each wrapper keeps a
 * reference back to this Sketch. The contour lookup and the feature-use check wrap any exception
 * in SWAPIException, with the original as the inner exception.
 */
using System;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SystemEx;

namespace SW_API
{
    public class Sketch : Feature
    {
        /// <summary>
        /// Typed native sketch; the base receives the same object cast to Feature.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Sketch _sketch;

        /// <summary>
        /// Either supplied by the caller or built from the sketch's reference entity in the
        /// constructors that take no plane.
        /// </summary>
        RefPlane _sketchPlane;

        /// <summary>
        /// Application instance that MathUtility and ModelToSketchTransform read from.
        /// </summary>
        internal SldWorks SWInstance;

        /// <summary>
        /// Chains to the SldWorks overload with the document's instance, so the given plane is used
        /// as is and no reference lookup runs.
        /// </summary>
        internal Sketch(SolidWorks.Interop.sldworks.Sketch sketch, RefPlane sketchPlane, ModelDocument modeldoc)
            : this(sketch, sketchPlane, modeldoc.SWInstance)
        {

        }

        internal Sketch(SolidWorks.Interop.sldworks.Sketch sketch, RefPlane sketchPlane, SldWorks swInstance)
            : base(sketch as SolidWorks.Interop.sldworks.Feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _sketch = sketch;
            _sketchPlane = sketchPlane;
            SWInstance = swInstance;
        }

        /// <summary>
        /// Chains to the overload that finds the plane from the sketch itself.
        /// </summary>
        internal Sketch(SolidWorks.Interop.sldworks.Sketch sketch, ModelDocument modeldoc)
            : this(sketch, modeldoc.SWInstance)
        {
        }

        internal Sketch(SolidWorks.Interop.sldworks.Sketch sketch, SldWorks swInstance)
            : base(sketch as SolidWorks.Interop.sldworks.Feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _sketch = sketch;
            SWInstance = swInstance;

            // The entity's type comes back through the ref argument, so it starts at 0 and is only
            // read after the call.
            int refEntityType = 0;
            var refEntity = _sketch.GetReferenceEntity(ref refEntityType);

            swSelectType_e refEntityTypeEnum = (swSelectType_e)refEntityType;

            // Only swSelDATUMPLANES produces a RefPlane; every other reference type throws
            // SWAPIException, so such sketches can't be wrapped by this constructor.
            switch (refEntityTypeEnum)
            {
                case swSelectType_e.swSelDATUMPLANES:
                    _sketchPlane = new RefPlane(refEntity, swInstance);
                    break;

                default:
                    throw new SWAPIException("Sketch on Face is not yet supported!");
            }
        }

        public bool Is3D
        {
            get
            {
                return _sketch.SW_Is3D();
            }
        }

        public RefPlane SketchPlane
        {
            get
            {
                return _sketchPlane;
            }
        }

        public MathTransform ModelToSketchTransform
        {
            get
            {
                // Each read builds a new MathTransform wrapper around the sketch's current
                // transform.
                return new MathTransform(_sketch.ModelToSketchTransform, SWInstance);
            }
        }

        public MathUtility MathUtility
        {
            get
            {
                return SWInstance.MathUtility;
            }
        }

        public System.Collections.Generic.List<SketchContour> GetSketchContours()
        {
            var sketchContours = new System.Collections.Generic.List<SketchContour>();

            var skContours = _sketch.GetSketchContours();

            // A null result gives an empty list instead of an exception.
            if (skContours == null)
            {
                return sketchContours;
            }

            // The loop stops at the first element that isn't a SketchContour; elements after it
            // are not added.
            foreach (var skContour in skContours)
            {
                var sldSketchContour = skContour as SolidWorks.Interop.sldworks.SketchContour;
                if (sldSketchContour == null)
                {
                    break;
                }

                var sketchContour = new SketchContour(sldSketchContour, this);
                sketchContours.Add(sketchContour);
            }
            return sketchContours;
        }

        public System.Collections.Generic.List<SketchRegion> GetSketchRegions()
        {
            var result = new System.Collections.Generic.List<SketchRegion>();
            // The result is cast straight to object[], and each element is cast to SketchRegion,
            // so an element of another type throws InvalidCastException.
            object[] src = (object[])_sketch.GetSketchRegions();
            if (src == null)
            {
                return result;
            }
            for (int i = 0; i < src.Length; i++)
            {
                result.Add(new SketchRegion((SolidWorks.Interop.sldworks.SketchRegion)src[i], this));
            }
            return result;
        }

        public System.Collections.Generic.List<SketchSegment> GetSketchSegments()
        {
            var sketchSegments = new System.Collections.Generic.List<SketchSegment>();

            var skSegments = _sketch.GetSketchSegments();

            if (skSegments == null)
            {
                return sketchSegments;
            }

            foreach (var skSegment in skSegments)
            {
                var sldSketchSegment = skSegment as SolidWorks.Interop.sldworks.SketchSegment;
                if (sldSketchSegment == null)
                {
                    break;
                }

                var sketchSeg = new SketchSegment(sldSketchSegment, this);
                sketchSegments.Add(sketchSeg);
            }
            return sketchSegments;
        }

        public SketchContour GetSketchContour(SketchSegment sketchSegment)
        {
            try
            {
                // The contour is found by the segment's UniqueId string.
                var skContour = _sketch.SW_GetSketchContour(sketchSegment.UniqueId);
                if (skContour == null)
                {
                    throw new SWAPIException("GetSketchContour failed to find valid SketchContour!");
                }

                return new SketchContour(skContour, this);
            }
            catch (Exception e)
            {
                throw new SWAPIException("GetSketchContour failed!", e);
            }
        }

        /// <summary>
        /// The counts of open and closed contours come back through the out parameters alongside
        /// the status.
        /// </summary>
        public swSketchCheckFeatureStatus_e CheckFeatureUse(swSketchCheckFeatureProfileUsage_e featureType, out int openContoursCount, out int closedContoursCount)
        {
            try
            {
                return _sketch.SW_CheckFeatureUse(featureType, out openContoursCount, out closedContoursCount);
            }
            catch (Exception e)
            {
                throw new SWAPIException("CheckFeatureUse failed!", e);
            }
        }
    }
}
