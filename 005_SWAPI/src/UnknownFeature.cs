namespace SW_API
{
	/// <summary>
	/// A feature of a type that has no wrapper of its own, or none at all.
	/// </summary>
	public class UnknownFeature : Feature
	{
		internal UnknownFeature(SolidWorks.Interop.sldworks.Feature feature, SldWorks swInstance) : base(feature, swInstance)
		{
		}

		internal UnknownFeature(SldWorks swInstance) : base(null, swInstance)
		{
		}
	}
}
