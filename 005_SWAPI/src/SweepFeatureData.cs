/*
 * Exposes the settings of a SolidWorks sweep feature definition as get/set properties. Each
 * property reads or writes the COM object directly, with no caching or checks. Two methods set the
 * twist angle and the thin-wall thickness. Values pass through unchanged, so ranges and enum
 * meanings are those of the SolidWorks API.
 */
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
	public class SweepFeatureData : SWComObject
	{
		internal SolidWorks.Interop.sldworks.SweepFeatureData _sweepFeatureData
		{
			get { return ComObject as SolidWorks.Interop.sldworks.SweepFeatureData; }
		}

		internal SweepFeatureData(SolidWorks.Interop.sldworks.SweepFeatureData sweepFeatureData) : base(sweepFeatureData, ReleaseMode.RM_RELEASE)
		{

		}

		/// <summary>
		/// Every property reads and writes through _sweepFeatureData on each access. A value read
		/// back is the COM object's state at that moment.
		/// </summary>
		public bool AdvancedSmoothing
		{
			get { return _sweepFeatureData.AdvancedSmoothing; }
			set { _sweepFeatureData.AdvancedSmoothing = value; }
		}

		public bool AlignWithEndFaces
		{
			get { return _sweepFeatureData.AlignWithEndFaces; }
			set { _sweepFeatureData.AlignWithEndFaces = value; }
		}

		public bool AutoSelect
		{
			get { return _sweepFeatureData.AutoSelect; }
			set { _sweepFeatureData.AutoSelect = value; }
		}

		public bool D1ReverseTwistDir
		{
			get { return _sweepFeatureData.D1ReverseTwistDir; }
			set { _sweepFeatureData.D1ReverseTwistDir = value; }
		}

		/// <summary>
		/// Direction, PathAlignmentType and the short-typed properties take raw numbers. Callers
		/// cast swconst enum values themselves.
		/// </summary>
		public int Direction
		{
			get { return _sweepFeatureData.Direction; }
			set { _sweepFeatureData.Direction = value; }
		}

		public short EndTangencyType
		{
			get { return _sweepFeatureData.EndTangencyType; }
			set { _sweepFeatureData.EndTangencyType = value; }
		}

		public bool FeatureScope
		{
			get { return _sweepFeatureData.FeatureScope; }
			set { _sweepFeatureData.FeatureScope = value; }
		}

		public bool MaintainTangency
		{
			get { return _sweepFeatureData.MaintainTangency; }
			set { _sweepFeatureData.MaintainTangency = value; }
		}

		public bool Merge
		{
			get { return _sweepFeatureData.Merge; }
			set { _sweepFeatureData.Merge = value; }
		}

		public bool MergeSmoothFaces
		{
			get { return _sweepFeatureData.MergeSmoothFaces; }
			set { _sweepFeatureData.MergeSmoothFaces = value; }
		}

		public int PathAlignmentType
		{
			get { return _sweepFeatureData.PathAlignmentType; }
			set { _sweepFeatureData.PathAlignmentType = value; }
		}

		public short StartTangencyType
		{
			get { return _sweepFeatureData.StartTangencyType; }
			set { _sweepFeatureData.StartTangencyType = value; }
		}

		public bool ThinFeature
		{
			get { return _sweepFeatureData.ThinFeature; }
			set { _sweepFeatureData.ThinFeature = value; }
		}

		public short ThinWallType
		{
			get { return _sweepFeatureData.ThinWallType; }
			set { _sweepFeatureData.ThinWallType = value; }
		}

		public short TwistControlType
		{
			get { return _sweepFeatureData.TwistControlType; }
			set { _sweepFeatureData.TwistControlType = value; }
		}

		public bool TangentPropagation
		{
			get { return _sweepFeatureData.TangentPropagation; }
			set { _sweepFeatureData.TangentPropagation = value; }
		}

		public bool CircularProfile
		{
			get { return _sweepFeatureData.CircularProfile; }
			set { _sweepFeatureData.CircularProfile = value; }
		}

		public double CircularProfileDiameter
		{
			get { return _sweepFeatureData.CircularProfileDiameter; }
			set { _sweepFeatureData.CircularProfileDiameter = value; }
		}

		/// <summary>
		/// Takes an int, so only whole-number angles can be passed through this wrapper. The value
		/// goes to SetTwistAngle unchanged.
		/// </summary>
		public void SetTwistAngle(int angle)
		{
			_sweepFeatureData.SetTwistAngle(angle);
		}

		/// <summary>
		/// The flag and the thickness are forwarded together, unchanged, in one SetWallThickness
		/// call.
		/// </summary>
		public void SetWallThickness(bool foward, double wallThickness)
		{
			_sweepFeatureData.SetWallThickness(foward, wallThickness);
		}
    }
}
