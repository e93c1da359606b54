/*
 * Wraps a SolidWorks sketch region with its owning sketch, counts its loops and forwards
 * selection. Disposing it also disposes that sketch.
 */
using SystemEx;
using SolidWorks.Interop.sldworks;

namespace SW_API
{
	public class SketchRegion : SWSelectableObject
	{
		protected internal Sketch _sketch;

		internal SolidWorks.Interop.sldworks.SketchRegion _sketchRegion
		{
			get { return ComObject as SolidWorks.Interop.sldworks.SketchRegion; }
		}

		internal SketchRegion(SolidWorks.Interop.sldworks.SketchRegion sketchRegion, Sketch sketch) : base(sketchRegion, ReleaseMode.RM_RELEASE)
		{
			_sketch = sketch;
		}

		public Sketch Sketch
		{
			get { return _sketch; }
		}

		/// <summary>
		/// Walks the loop list from GetFirstLoop through GetNext, counting each loop. A region with
		/// no first loop gives 0.
		/// </summary>
		public int GetNumLoops()
		{
			int count = 0;
			Loop2 loop = _sketchRegion.GetFirstLoop();
			if (loop != null)
			{
				do
				{
					++count;
					loop = loop.GetNext();
				} while (loop != null);
			}

			return count;
		}

		public override bool Select(bool append, SelectData selData)
		{
			return _sketchRegion.Select2(append, selData?._selectData);
		}

		public override void Dispose()
		{
			_sketch?.Dispose();
			_sketch = null;

			base.Dispose();
		}
	}
}
