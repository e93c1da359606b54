/*
 * Wraps a SolidWorks sketch manager for one model document and keeps track of the sketch being
 * edited, so that geometry calls have a sketch to add entities to. Create2DSketch, Create3DSketch
 * and the no-argument InsertSketch set the tracked sketch. Close2DSketch and Close3DSketch clear
 * it and rebuild the document. The public geometry creators map model-space points through the
 * tracked sketch's ModelToSketchTransform before creating anything, so a sketch must be opened
 * first. The internal InDrawing variants pass coordinates through unchanged and attach their
 * results to the same tracked sketch. Failures from the underlying calls are wrapped in
 * SWAPIException with a message naming the method.
 */
using System;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SystemEx;

namespace SW_API
{
	public class SketchManager : SWComObject
	{
		/// <summary>
		/// Supplies the MathUtility, selection, views and rebuild that the creators below use.
		/// </summary>
		ModelDocument _document;
		/// <summary>
		/// The sketch that new entities are attached to. It is null until a sketch is opened,
		/// except in drawings, where the constructor sets it. Close2DSketch and Close3DSketch reset
		/// it to null.
		/// </summary>
		Sketch _activeSketch;

		internal SolidWorks.Interop.sldworks.SketchManager _sketchManager
		{
			get { return ComObject as SolidWorks.Interop.sldworks.SketchManager; }
		}

		/// <summary>
		/// In a drawing, the manager's current sketch is wrapped at once, so the InDrawing helpers
		/// have a sketch to attach to. For other documents ActiveSketch stays null until a sketch
		/// is opened. Every instance switches AddToDB on in the COM manager, so entities are added
		/// directly to the sketch database.
		/// </summary>
		internal SketchManager(SolidWorks.Interop.sldworks.SketchManager sketchManager, ModelDocument document)
			: base(sketchManager, ReleaseMode.RM_RELEASE)
		{
			_document = document;
			if (_document.IsDrawing)
			{
				_activeSketch = new Sketch(_sketchManager.ActiveSketch, document);
			}
			AddToDB = true;
		}

		public ModelDocument Document
		{
			get { return _document; }
		}

		public Sketch ActiveSketch
		{
			get { return _activeSketch; }
		}

		public bool AddToDB
		{
			get { return _sketchManager.AddToDB; }
			set { _sketchManager.AddToDB = value; }
		}

		public bool DisplayWhenAdded
		{
			get { return _sketchManager.DisplayWhenAdded; }
			set { _sketchManager.DisplayWhenAdded = value; }
		}

		/// <summary>
		/// The plane is selected first, replacing any existing selection (append false, mark 0),
		/// because the sketch is inserted on the current selection. The plane is stored with the
		/// returned Sketch, and that Sketch also becomes ActiveSketch.
		/// </summary>
		public Sketch Create2DSketch(RefPlane plane)
		{
			try
			{
				plane.Select(false, 0);
				_activeSketch = new Sketch(_sketchManager.SW_InsertSketch(), plane, _document);
				return _activeSketch;
			}
			catch (Exception ex)
			{
				throw new SWAPIException("Create2DSketch failed!", ex);
			}
		}

		/// <summary>
		/// InsertSketch(true) toggles sketch mode off and rebuilds. _activeSketch is not cleared,
		/// so ActiveSketch still refers to the sketch that was just left.
		/// </summary>
		public void ExitSketch()
		{
			_sketchManager.InsertSketch(true);
		}

		/// <summary>
		/// Makes the same call as ExitSketch and also leaves _activeSketch unchanged.
		/// </summary>
		public void ExitSketchModeAndRebuild()
		{
			_sketchManager.InsertSketch(true);
		}

		public void InsertSketch(bool updateEditRebuild)
		{
			_sketchManager.InsertSketch(updateEditRebuild);
		}

		/// <summary>
		/// Toggles sketch mode without rebuilding, then checks whether a sketch is now active. If
		/// the toggle opened one, it is wrapped and becomes ActiveSketch. If the toggle closed one,
		/// null is returned and _activeSketch keeps its previous value.
		/// </summary>
		public Sketch InsertSketch()
		{
			_sketchManager.InsertSketch(false);
			if(_sketchManager.ActiveSketch == null)
			{
				return null;
			}
			else
			{
				_activeSketch = new Sketch(_sketchManager.ActiveSketch, _document);
				return _activeSketch;
			}
		}

		/// <summary>
		/// The selection is cleared and the standard front view is shown before drawing. The
		/// corners are raw X/Y coordinates at Z = 0 and are not transformed. For example, ul (0,10)
		/// and lr (20,0) give a 20 by 10 rectangle. The result wraps the sketch that owns the first
		/// returned segment, paired with the document's Front system plane. It is not stored in
		/// ActiveSketch. Null is returned when no segments come back or when the first item is not
		/// a segment.
		/// </summary>
		public Sketch CreateXYCornerRectangle(Vector2 ul, Vector2 lr)
		{
			_document.ClearSelection();
			_document.ShowNamedView("*Front", (int)swStandardViews_e.swFrontView);
			object[] ret = _sketchManager.CreateCornerRectangle(ul.X, ul.Y, 0, lr.X, lr.Y, 0) as object[];
			if (ret == null || ret.Length == 0)
			{
				return null;
			}
			else
			{
				SolidWorks.Interop.sldworks.SketchSegment sketchSegment = ret[0] as SolidWorks.Interop.sldworks.SketchSegment;
				if (sketchSegment == null)
				{
					return null;
				}
				Sketch sketch = new Sketch(sketchSegment.GetSketch(), _document.GetSystemRefPlane(RefPlane.SystemPlaneType.Front), _document);
				return sketch;
			}
		}

		/// <summary>
		/// The steps run in order: close, clear, rebuild. If closing throws, the reset never runs
		/// and _activeSketch keeps the old sketch.
		/// </summary>
		public void Close2DSketch()
		{
			try
			{
				_sketchManager.SW_CloseSketch();
				_activeSketch = null;
				_document.Rebuild();
			}
			catch (Exception ex)
			{
				throw new SWAPIException("Close2DSketch failed!", ex);
			}
		}

		public Sketch Create3DSketch()
		{
			try
			{
				// The cast selects the Sketch constructor that takes a plane. A bare null would
				// match more than one overload. A 3D sketch has no plane.
				_activeSketch = new Sketch(_sketchManager.SW_Insert3DSketch(), (RefPlane)null, _document);
				return _activeSketch;
			}
			catch (Exception ex)
			{
				throw new SWAPIException("Create3DSketch failed!", ex);
			}
		}

		/// <summary>
		/// Follows the same order as Close2DSketch: close, then clear, then rebuild, so a failed
		/// close leaves _activeSketch set.
		/// </summary>
		public void Close3DSketch()
		{
			try
			{
				_sketchManager.SW_Close3DSketch();
				_activeSketch = null;
				_document.Rebuild();
			}
			catch (Exception ex)
			{
				throw new SWAPIException("Close3DSketch failed!", ex);
			}
		}

		public SketchPoint CreatePoint(double x, double y, double z)
		{
			return CreatePoint(new Vector3(x, y, z));
		}

		/// <summary>
		/// Depends on ActiveSketch. With no open sketch, the transform lookup throws inside the try
		/// block and is reported as a SWAPIException.
		/// </summary>
		public SketchPoint CreatePoint(Vector3 point)
		{
			try
			{
				Vector3 transformedPoint = ActiveSketch.ModelToSketchTransform.MultiplyVector3(point);
				return new SketchPoint(_sketchManager.SW_CreatePoint(transformedPoint), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreatePoint failed!", ex);
			}
		}

		/// <summary>
		/// Applies two transforms in sequence: model to view, then through the view sketch's
		/// ModelToSketchTransform. The point is attached to the view's sketch, not to ActiveSketch.
		/// </summary>
		public SketchPoint CreatePointInView(Vector3 point, DrawingView view)
		{
			try
			{
				Sketch sk = view.GetSketch();
				Vector3 transformedPoint = view.ModelToViewTransform.MultiplyVector3(point);
				transformedPoint = sk.ModelToSketchTransform.MultiplyVector3(transformedPoint);
				return new SketchPoint(_sketchManager.SW_CreatePoint(transformedPoint), sk);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreatePoint failed!", ex);
			}
		}

		/// <summary>
		/// Uses the same transform chain as CreatePointInView without creating anything. It has no
		/// try block, so errors reach the caller unwrapped.
		/// </summary>
		public Vector3 ToViewCoordinates(Vector3 point, DrawingView view)
		{
			Sketch sk = view.GetSketch();
			Vector3 transformedPoint = view.ModelToViewTransform.MultiplyVector3(point);
			transformedPoint = sk.ModelToSketchTransform.MultiplyVector3(transformedPoint);

			return transformedPoint;
        }

		/// <summary>
		/// Applies no transform, so the coordinates must already be in sketch space.
		/// </summary>
		internal SketchPoint CreatePointInDrawing(Vector3 point)
		{
			try
			{
				return new SketchPoint(_sketchManager.SW_CreatePoint(point), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreatePointInDrawing failed!", ex);
			}
		}

		/// <summary>
		/// Passes the coincident constraint for all three references and returns the call's result
		/// as is.
		/// </summary>
		public bool CreateCoincident3DSketchPlane()
		{
			try
			{
				return _sketchManager.SW_CreateSketchPlane(swConstraintType_e.swConstraintType_COINCIDENT, swConstraintType_e.swConstraintType_COINCIDENT, swConstraintType_e.swConstraintType_COINCIDENT);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateCoincident3DSketchPlane failed!", ex);
			}
		}

		/// <summary>
		/// x1, x2 and x3 are the start point's coordinates; y1, y2 and y3 are the end point's.
		/// </summary>
		public SketchLine CreateLine(double x1, double x2, double x3, double y1, double y2, double y3, bool transform)
		{
			return CreateLine(new Vector3(x1, x2, x3), new Vector3(y1, y2, y3), transform);
		}

		/// <summary>
		/// When transform is true, both ends go through MathPoint objects and the sketch's
		/// underlying math transform before the line is created. When it is false, the points are
		/// used as given. Either way the line is attached to ActiveSketch.
		/// </summary>
		public SketchLine CreateLine(Vector3 startPoint, Vector3 endPoint, bool transform)
		{
			try
			{
				if (transform)
				{
					SolidWorks.Interop.sldworks.MathPoint startPointMath = _document.MathUtility.ToMathPointSafe(startPoint);
					SolidWorks.Interop.sldworks.MathPoint endPointMath = _document.MathUtility.ToMathPointSafe(endPoint);
					SolidWorks.Interop.sldworks.MathPoint sketchStartMath = startPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
					SolidWorks.Interop.sldworks.MathPoint sketchEndMath = endPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
					return new SketchLine(_sketchManager.SW_CreateLine(sketchStartMath.ToVector3(), sketchEndMath.ToVector3()), ActiveSketch);
				}
				else
				{
					return new SketchLine(_sketchManager.SW_CreateLine(startPoint, endPoint), ActiveSketch);
				}
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateLine failed!", ex);
			}
		}

		internal SketchLine CreateLineInDrawing(Vector3 startPoint, Vector3 endPoint)
		{
			try
			{
				return new SketchLine(_sketchManager.SW_CreateLine(startPoint, endPoint), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateLineInDrawing failed!", ex);
			}
		}

		/// <summary>
		/// Unlike CreateLine, this always transforms both ends from model space to sketch space.
		/// </summary>
		public SketchLine CreateCenterLine(Vector3 startPoint, Vector3 endPoint)
		{
			try
			{
				SolidWorks.Interop.sldworks.MathPoint startPointMath = _document.MathUtility.ToMathPointSafe(startPoint);
				SolidWorks.Interop.sldworks.MathPoint endPointMath = _document.MathUtility.ToMathPointSafe(endPoint);
				SolidWorks.Interop.sldworks.MathPoint sketchStartMath = startPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				SolidWorks.Interop.sldworks.MathPoint sketchEndMath = endPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				return new SketchLine(_sketchManager.SW_CreateCenterLine(sketchStartMath.ToVector3(), sketchEndMath.ToVector3()), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateCenterLine failed!", ex);
			}
		}

		/// <summary>
		/// Creates a centerline with no transform, so the points must already be in sketch
		/// coordinates.
		/// </summary>
		internal SketchLine CreateCenterLineInDrawing(Vector3 startPoint, Vector3 endPoint)
		{
			try
			{
				return new SketchLine(_sketchManager.SW_CreateCenterLine(startPoint, endPoint), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateCenterLineInDrawing failed!", ex);
			}
		}

		/// <summary>
		/// Only the center is transformed, and the radius is passed unchanged. Failures use the
		/// shared ExceptionEx.FunctionFailedError message rather than one naming this method.
		/// </summary>
		public SketchArc CreateCircleByRadius(Vector3 center3d, double radius)
		{
			try
			{
				SolidWorks.Interop.sldworks.MathPoint centerPointMath = _document.MathUtility.ToMathPointSafe(center3d);
				SolidWorks.Interop.sldworks.MathPoint sketchCenterMath = centerPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				return new SketchArc(_sketchManager.SW_CreateCircleByRadius(sketchCenterMath.ToVector3(), radius), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
			}
		}

		/// <summary>
		/// Passes the center and radius through unchanged and attaches the circle to ActiveSketch.
		/// </summary>
		internal SketchArc CreateCircleByRadiusInDrawing(Vector3 center3d, double radius)
		{
			try
			{
				return new SketchArc(_sketchManager.SW_CreateCircleByRadius(center3d, radius), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateCircleByRadiusInDrawing failed!", ex);
			}
		}

		/// <summary>
		/// Transforms both the center and the point on the circle, so the radius follows from their
		/// distance in sketch space.
		/// </summary>
		public SketchArc CreateCircle(Vector3 center, Vector3 circlePoint)
		{
			try
			{
				SolidWorks.Interop.sldworks.MathPoint centerPointMath = _document.MathUtility.ToMathPointSafe(center);
				SolidWorks.Interop.sldworks.MathPoint circlePointMath = _document.MathUtility.ToMathPointSafe(circlePoint);
				SolidWorks.Interop.sldworks.MathPoint sketchCenterMath = centerPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				SolidWorks.Interop.sldworks.MathPoint sketchCircleMath = circlePointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				return new SketchArc(_sketchManager.SW_CreateCircle(sketchCenterMath.ToVector3(), sketchCircleMath.ToVector3()), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateCircleIn2D failed!", ex);
			}
		}

		/// <summary>
		/// Passes both points through unchanged, so they must already be in sketch coordinates.
		/// </summary>
		internal SketchArc CreateCircleInDrawing(Vector3 center, Vector3 circlePoint)
		{
			try
			{
				return new SketchArc(_sketchManager.SW_CreateCircle(center, circlePoint), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateCircleInDrawing failed!", ex);
			}
		}

		/// <summary>
		/// Transforms the center and both end points. The direction value is forwarded unchanged.
		/// </summary>
		public SketchArc CreateArc(Vector3 center, Vector3 start, Vector3 end, short direction)
		{
			try
			{
				SolidWorks.Interop.sldworks.MathPoint centerPointMath = _document.MathUtility.ToMathPointSafe(center);
				SolidWorks.Interop.sldworks.MathPoint startPointMath = _document.MathUtility.ToMathPointSafe(start);
				SolidWorks.Interop.sldworks.MathPoint endPointMath = _document.MathUtility.ToMathPointSafe(end);
				SolidWorks.Interop.sldworks.MathPoint sketchCenterMath = centerPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				SolidWorks.Interop.sldworks.MathPoint sketchStartMath = startPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				SolidWorks.Interop.sldworks.MathPoint sketchEndMath = endPointMath.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				return new SketchArc(_sketchManager.SW_CreateArc(sketchCenterMath.ToVector3(), sketchStartMath.ToVector3(), sketchEndMath.ToVector3(), direction), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreateArc failed!", ex);
			}
		}

		/// <summary>
		/// Maps all three points into sketch space and creates the circle through them.
		/// </summary>
		public SketchArc CreatePerimeterCircle(Vector3 p1, Vector3 p2, Vector3 p3)
		{
			try
			{
				SolidWorks.Interop.sldworks.MathPoint p1MathPoint = _document.MathUtility.ToMathPointSafe(p1);
				SolidWorks.Interop.sldworks.MathPoint p2MathPoint = _document.MathUtility.ToMathPointSafe(p2);
				SolidWorks.Interop.sldworks.MathPoint p3MathPoint = _document.MathUtility.ToMathPointSafe(p3);
				SolidWorks.Interop.sldworks.MathPoint sketchP1Math = p1MathPoint.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				SolidWorks.Interop.sldworks.MathPoint sketchP2Math = p2MathPoint.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				SolidWorks.Interop.sldworks.MathPoint sketchP3Math = p3MathPoint.MultiplyTransform(ActiveSketch.ModelToSketchTransform._mathTransform) as SolidWorks.Interop.sldworks.MathPoint;
				return new SketchArc(_sketchManager.SW_CreatePerimeterCircle(sketchP1Math.ToVector3(), sketchP2Math.ToVector3(), sketchP3Math.ToVector3()), ActiveSketch);
			}
			catch (Exception ex)
			{
				throw new SWAPIException("CreatePerimeterCircleIn3D failed!", ex);
			}
		}
	}
}
