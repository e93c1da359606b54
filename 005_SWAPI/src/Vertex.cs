/*
 * Wraps a body vertex: both GetPoint overloads read the interop coordinate array as x, y, z, and
 * AsEntity rewraps the same vertex as an Entity with the same application instance.
 */
using SystemEx;

namespace SW_API
{
	/// <summary>
	/// A vertex of a body: its point and its entity.
	/// </summary>
	public class Vertex
	{
		internal SolidWorks.Interop.sldworks.Vertex _vertex;
		private SldWorks _swInstance;

		public Vertex(dynamic vertex, SldWorks swInstance)
		{
			_vertex = vertex as SolidWorks.Interop.sldworks.Vertex;
			_swInstance = swInstance;
		}

		public Vector3 GetPoint()
		{
			var p = _vertex.GetPoint() as double[];
			return new Vector3(p[0], p[1], p[2]);
		}

		public bool GetPoint(out double x, out double y, out double z)
		{
			var p = _vertex.GetPoint() as double[];
			// A null array gives 0, 0, 0 and false.
			x = p?[0] ?? 0; y = p?[1] ?? 0; z = p?[2] ?? 0;
			return p != null;
		}

		public Entity AsEntity() => new Entity(_vertex, _swInstance);
	}
}
