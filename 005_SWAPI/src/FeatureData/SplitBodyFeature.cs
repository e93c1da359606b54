namespace SW_API.FeatureData
{
	/// <summary>
	/// The feature a body split made.
	/// </summary>
	public class SplitBodyFeature : Feature
	{
		internal SplitBodyFeature(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) : base(feature, swInstance)
		{
		}
	}
}
