using System.Linq;

namespace SW_API.FeatureData
{
	/// <summary>
	/// The surface a knit (sew) of faces made.
	/// </summary>
	public class SurfaceKnitFeature : Feature
	{
		internal SurfaceKnitFeature(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) : base(feature, swInstance)
		{
		}

		/// <summary>
		/// Null when the knit surface has no face.
		/// </summary>
		public Face GetFirstFace()
		{
			var face = (_feature.GetFaces() as object[])?.FirstOrDefault() as SolidWorks.Interop.sldworks.Face2;
			return face == null ? null : new Face(face, _swInstance);
		}
	}
}
