namespace SW_API
{
	/// <summary>
	/// Which model annotations are inserted into drawing views (the host's insert flags).
	/// </summary>
	public enum AnnotationInsertTypes
	{
		swInsertDimensionsMarkedForDrawing = 1
	}

	/// <summary>
	/// How selected dimensions are aligned (the host's alignment codes).
	/// </summary>
	public enum AlignDimensionType
	{
	}

	/// <summary>
	/// Whether an annotation is shown (the host's visibility codes).
	/// </summary>
	public enum AnnotationVisibilityState
	{
		Hidden = 3
	}

	/// <summary>
	/// Controls of the host's camera PropertyManager page, by dialog control ID.
	/// </summary>
	public enum CameraPMP_EditControls
	{
		ShowNumericControlsCheckBox = 1,
		PerspectiveCheckBox,
		FieldOfViewDepth,
		FieldOfViewHeight,
		VFAngle,
		AspectRatioComboBox
	}

	/// <summary>
	/// Results the host's callbacks return.
	/// </summary>
	public enum HResults
	{
		S_OK = 0
	}

	/// <summary>
	/// An empty holder: the static helpers Set.cs once took from here now stand in SystemEx.
	/// </summary>
	public static class Lib
	{
	}

	/// <summary>
	/// Integer values carried in the doubles of the host's light property arrays: each double holds
	/// two 32-bit halves, index 0 the low half and index 1 the high half.
	/// </summary>
	public static class PackExtensions
	{
		public static void Pack(this int value, int index, out double packed)
		{
			long bits = index == 0 ? (uint)value : (long)value << 32;
			packed = System.BitConverter.Int64BitsToDouble(bits);
		}
	}

	public static class Unpack
	{
		/// <summary>
		/// The low half of a packed double.
		/// </summary>
		public static int AsInt(object packed) => (int)(System.BitConverter.DoubleToInt64Bits(System.Convert.ToDouble(packed)) & 0xffffffff);
	}
}

namespace SW_API.DocumentManager
{
	/// <summary>
	/// Where a custom property is looked up: everywhere, at document level, or in a configuration.
	/// </summary>
	public enum CustomPropertyLevel
	{
		All,
		At,
		ConfigurationSpecific,
		Document = At
	}

	/// <summary>
	/// A Document Manager document's type, numbered as the host's.
	/// </summary>
	public enum DocumentType
	{
		Unknown = 0,
		Part = 1,
		Assembly = 2,
		Drawing = 3
	}
}

namespace SW_API.DmForms
{
	/// <summary>
	/// The Document Manager's enums; CustomPropertyLevel and DocumentType stand in SW_API.DocumentManager.
	/// </summary>
	public static class DMFormsEnums
	{
	}
}

namespace SW_API.FeatureData
{
	/// <summary>
	/// How the height of a tab is given, numbered as the host's.
	/// </summary>
	public enum TabSlotFeatureHeightType
	{
		Blind = 0
	}
}
