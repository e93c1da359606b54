/*
 * Defines option enums; TriState.True and PictureCompress.DocDefault both equal -1.
 */
namespace EXCEL_API{
      	public enum PictureCompress
	{
		DocDefault = -1,
		False,
		True
	}
}

namespace EXCEL_API
{
   	public enum TriState
	{
		False,
		True = -1
	}
}
