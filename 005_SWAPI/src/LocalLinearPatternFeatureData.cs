namespace SW_API
{
	/// <summary>
	/// The definition of a component linear pattern.
	/// </summary>
	public class LocalLinearPatternFeatureData
	{
		internal SolidWorks.Interop.sldworks.LocalLinearPatternFeatureData _data;

		internal LocalLinearPatternFeatureData(object data)
		{
			_data = data as SolidWorks.Interop.sldworks.LocalLinearPatternFeatureData;
		}

		/// <summary>
		/// Gives access to the selections of the definition before it is changed.
		/// </summary>
		public bool AccessSelections(ModelDocument topDoc, Component component) => _data.AccessSelections(topDoc._modelDoc, component?._component);

		public void setSkippedItemArray(int[] skippedItemArray) => _data.SkippedItemArray = skippedItemArray;
	}
}
