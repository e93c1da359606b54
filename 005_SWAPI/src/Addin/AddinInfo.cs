/*
 * Holds plain add-in settings and option sets: a value-type record of title, startup, version and
 * icon-path fields, a ProgId contract for task-pane controls, and numeric enums for command
 * display.
 */
namespace SW_API.Addin
{
	public struct AddinInfo
	{
		public string Title;
		public string Description;
		public bool LoadAtStartup;
		public int SolidWorksVersion;
		public int CAMWorksSolidsVersion;
		public string IconsPath;
	}

	public interface ITaskpaneControl
	{
		string ProgId { get; }
	}

	public enum CommandTabButtonTextDisplay
	{
		None = 0,
		IconOnly = 1,
		IconWithTextBelow = 2,
		IconWithTextAtRight = 4
	}

	public enum CommandItemFlags
	{
		MenuItem = 1,
		ToolbarItem = 2
	}

	public enum CommandItemType
	{
		Menu = 1,
		Toolbar = 2
	}

	public enum CommandFlyoutStyle
	{
		Simple = 0,
		LastUsed = 2,
		Favorite = 1
	}
} 
