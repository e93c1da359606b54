// TEMP until SW_API and PDM_API are in the build
namespace SW_API
{
	public class ModelDocument
	{
		public enum LicenseType
		{
			Full = 0,
			Educational = 1,
			Student = 2,
			StudentDesignKit = 3,
			PersonalEdition = 4,
			Full_Office = 5,
			Full_Professional = 6,
			Full_Premium = 7
		}
	}
}
