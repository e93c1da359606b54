/*
 * Wraps a SolidWorks sketch point together with the sketch that owns it. Coordinates are read from
 * the COM point, and PointToGlobal converts them through the sketch's MathUtility. When no sketch
 * is given, the constructor wraps the point's own sketch. It also builds a text id from the sketch
 * name and the point's two-part id. Dispose disposes the owning sketch as well.
 */
using System;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
	public class SketchPoint : SWSelectableObject
	{
		internal Sketch _sketch;
		int[] _id;
		string _uniqueId;

		internal SolidWorks.Interop.sldworks.SketchPoint _sketchPoint
		{
			get { return ComObject as SolidWorks.Interop.sldworks.SketchPoint; }
		}

		/// <summary>
		/// GetID runs during construction, so a failed id lookup makes the constructor throw
		/// SWAPIException.
		/// </summary>
		internal SketchPoint(SolidWorks.Interop.sldworks.SketchPoint sketchPoint, Sketch sketch = null, SldWorks swInstance = null) : base(sketchPoint, ReleaseMode.RM_RELEASE)
		{
			if (sketch == null)
			{
				_sketch = new Sketch(sketchPoint.GetSketch(), swInstance);
			}
			else
			{
				_sketch = sketch;
			}

			_id = GetID();
			// The two id parts are joined with a separator, so ids {1,23} and {12,3} stay apart.
			_uniqueId = string.Format("{0}-{1}-{2}", "swSketchPOINT", _sketch != null ? _sketch.Name : "", Convert.ToString(_id[0]) + "-" + Convert.ToString(_id[1]));
		}

		public double X
		{
			get { return _sketchPoint.X; }
		}

		public double Y
		{
			get { return _sketchPoint.Y; }
		}

		public double Z
		{
			get { return _sketchPoint.Z; }
		}

		public SystemEx.Vector3 PointToGlobal
		{
			get
			{
				return _sketch.MathUtility.ToGlobalPoint(_sketchPoint);
			}
		}

		public int[] GetID()
		{
			try
			{
				return _sketchPoint.SW_GetID();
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
				return _sketchPoint.SW_Select(append, selectData);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("Select failed!", ex);
			}
		}

		public bool DeSelect()
		{
			return _sketchPoint.DeSelect();
		}

		public override void Dispose()
		{
			_sketch?.Dispose();
			_sketch = null;

			base.Dispose();
		}
	}
}
