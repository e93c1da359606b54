namespace SW_API
{
	/// <summary>
	/// A mate of a component.
	/// </summary>
	public class Mate
	{
		internal SolidWorks.Interop.sldworks.Mate2 _mate;
		internal SldWorks _swInstance;

		internal Mate(SolidWorks.Interop.sldworks.Mate2 mate, SldWorks swInstance)
		{
			_mate = mate;
			_swInstance = swInstance;
		}
	}

	/// <summary>
	/// An in-place mate of a component.
	/// </summary>
	public class MateInPlace
	{
		internal SolidWorks.Interop.sldworks.MateInPlace _mate;
		internal SldWorks _swInstance;

		internal MateInPlace(SolidWorks.Interop.sldworks.MateInPlace mate, SldWorks swInstance)
		{
			_mate = mate;
			_swInstance = swInstance;
		}
	}
}
