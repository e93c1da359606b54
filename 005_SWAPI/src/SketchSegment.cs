/*
 * Wraps a SolidWorks sketch segment with its owning sketch and exposes common segment properties.
 * AsLine and AsArc test the COM object's runtime type and wrap it with the same sketch, returning
 * null when the type does not match. The constructor reads the segment id immediately. Dispose
 * also disposes the owning sketch.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SystemEx;
using binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace SW_API
{
	public class SketchSegment : SWSelectableObject
	{
		protected internal int[] _id;
		protected internal string _uniqueId;
		protected internal Sketch _sketch;

		internal SolidWorks.Interop.sldworks.SketchSegment _sketchSegment
		{
			get { return ComObject as SolidWorks.Interop.sldworks.SketchSegment; }
		}

		internal SketchSegment(SolidWorks.Interop.sldworks.SketchSegment sketchSegment, Sketch sketch) : base(sketchSegment, ReleaseMode.RM_RELEASE)
		{
			_sketch = sketch;
			// GetID throws SWAPIException on failure, so construction fails if the id cannot be
			// read.
			_id = GetID();
		}

		public string Layer
		{
			get { return _sketchSegment.Layer; }
			set { _sketchSegment.Layer = value; }
		}

		public double Length
		{
			get { return _sketchSegment.GetLength(); }
		}

        public SketchSegments Type
        {
			get
			{
				// The call goes through the ISketchSegment interface so that the COM GetType
				// method runs instead of Object.GetType. Its integer result is cast to
				// SketchSegments.
				ISketchSegment sketchSegment = _sketchSegment as ISketchSegment;
				return (SketchSegments)sketchSegment.GetType();
			}
        }

		public SketchLine AsLine()
		{
			SolidWorks.Interop.sldworks.SketchLine line = _sketchSegment as SolidWorks.Interop.sldworks.SketchLine;
			if (line == null)
			{
				return null;
			}
			return new SketchLine(line, _sketch);
		}

		public SketchArc AsArc()
		{
			SolidWorks.Interop.sldworks.SketchArc arc = _sketchSegment as SolidWorks.Interop.sldworks.SketchArc;
			if (arc == null)
			{
				return null;
			}
			return new SketchArc(arc, _sketch);
		}

		public string UniqueId
		{
			get { return _uniqueId; }
		}

		public Sketch Sketch
		{
			get { return _sketch; }
		}

		public int[] GetID()
		{
			try
			{
				return _sketchSegment.SW_GetID();
			}
			catch (Exception ex)
			{
				throw new SWAPIException("GetID failed!", ex);
			}
		}

		public override bool Select(bool append, SelectData selectData)
		{
			try
			{
				return _sketchSegment.SW_Select(append, selectData);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("Select failed!", ex);
			}
		}

		public bool ConstructionGeometry
		{
			get { return _sketchSegment.ConstructionGeometry; }
			set { _sketchSegment.ConstructionGeometry = value; }
		}

		public double[] GetCircleParams()
		{
			// Returns null, the default for an array, when the segment has no curve or the curve
			// is not a Curve. Otherwise the CircleParams array is returned as given.
			dynamic curve = _sketchSegment.GetCurve();

			if (curve == null)
				return default;

			Curve crv = curve as Curve;
			if (crv == null)
				return default;

			double[] circle = crv.CircleParams;
			return circle;
        }

        public override void Dispose()
        {
            _sketch?.Dispose();
            _sketch = null;

            base.Dispose();
        }
    }
}
