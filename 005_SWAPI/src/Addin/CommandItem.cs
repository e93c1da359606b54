using System;

namespace SW_API.Addin
{
	/// <summary>
	/// One command of a group: its button's text and icon, the document types it is shown and enabled for, and
	/// what a click runs.
	/// </summary>
	public class CommandItem
	{
		public string Name { get; set; }
		public string Tooltip { get; set; }
		public string Hint { get; set; }
		public int ImageIndex { get; set; }
		public int CommandTabSortNumber { get; set; }
		public bool VisibleForDrawings { get; set; }
		public bool VisibleForParts { get; set; }
		public bool VisibleForAssemblies { get; set; }
		public Action OnClick { get; set; }

		public bool IsVisibleFor(DocumentTypes type)
		{
			return type == DocumentTypes.PART ? VisibleForParts : type == DocumentTypes.ASSEMBLY ? VisibleForAssemblies : type == DocumentTypes.DRAWING && VisibleForDrawings;
		}
	}
}
