namespace SW_API
{
	/// <summary>
	/// How a decal lies on one face.
	/// </summary>
	public class FaceDecalProperties
	{
		internal SolidWorks.Interop.sldworks.FaceDecalProperties _properties;

		internal FaceDecalProperties(SolidWorks.Interop.sldworks.FaceDecalProperties properties)
		{
			_properties = properties;
		}
	}
}
