using SystemEx;

namespace SW_API
{
	/// <summary>
	/// A point of the application's math utility.
	/// </summary>
	public class MathPoint
	{
		internal SolidWorks.Interop.sldworks.MathPoint _mathPoint { get; set; }

		internal MathPoint(SolidWorks.Interop.sldworks.MathPoint mathPoint)
		{
			_mathPoint = mathPoint;
		}

		public Vector3 Point => ToVector3();

		public Vector3 ToVector3()
		{
			var p = _mathPoint.ArrayData as double[];
			return new Vector3(p[0], p[1], p[2]);
		}
	}
}
