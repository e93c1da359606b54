namespace SW_API
{
	/// <summary>
	/// A texture applied to a face or body.
	/// </summary>
	public class Texture
	{
		internal SolidWorks.Interop.sldworks.Texture _texture;

		internal Texture(object texture)
		{
			_texture = texture as SolidWorks.Interop.sldworks.Texture;
		}
	}
}
