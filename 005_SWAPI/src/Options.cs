namespace SW_API.Options
{
	/// <summary>
	/// Which bodies a split keeps as files, or consumes.
	/// </summary>
	public class PostSplitBodyOptions
	{
		public Body[] BodiesToMark { get; set; }
		public Vertex[] Origins { get; set; }
		public string[] SavePaths { get; set; }
		public bool ConsumeCut { get; set; }
	}

	/// <summary>
	/// How surfaces are knit together.
	/// </summary>
	public class SewRefSurfaceOptions
	{
		public bool useGapFilters { get; set; }
		public bool tryToFormSolid { get; set; }
		public bool mergeEntities { get; set; } = true;
		public double knitTolerance { get; set; } = 0.0001;
		public double maxValueForGapRange { get; set; }
	}

	/// <summary>
	/// How far and how a surface is extended.
	/// </summary>
	public class ExtendSurfaceOptions
	{
		public bool ExtendLinear { get; set; }
		public SolidWorks.Interop.swconst.swEndConditions_e EndCondition { get; set; } = SolidWorks.Interop.swconst.swEndConditions_e.swEndCondBlind;
		public double Distance { get; set; }
	}

	/// <summary>
	/// How a surface is thickened into a solid.
	/// </summary>
	public class FeatureBossThickenOptions
	{
		public double Thickness { get; set; }
		public ThickenThicknessType Direction { get; set; }
		public int FaceIndex { get; set; }
		public bool FillVolume { get; set; }
		public bool Merge { get; set; } = true;
		public bool UseFeatScope { get; set; }
		public bool UseAutoSelect { get; set; } = true;
	}

	/// <summary>
	/// The side a thickening grows to, numbered as the host's.
	/// </summary>
	public enum ThickenThicknessType
	{
		SingleDirection = 0
	}
}
