namespace SW_API.Helpers
{
	/// <summary>
	/// The mass properties of a body, read from the host's array: centre of mass x, y, z, then volume,
	/// surface area and mass.
	/// </summary>
	public class MassProperties
	{
		public double[] Values { get; }
		public BodyType BodyType { get; }

		public MassProperties(double[] values, BodyType bodyType)
		{
			Values = values;
			BodyType = bodyType;
		}

		/// <summary>
		/// A sheet body encloses nothing, so its volume is 0.
		/// </summary>
		public double Volume => BodyType == BodyType.SheetBody || Values == null ? 0 : Values[3];
	}
}
