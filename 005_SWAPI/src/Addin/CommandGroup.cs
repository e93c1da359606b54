using System;
using System.Collections.Generic;

namespace SW_API.Addin
{
	/// <summary>
	/// A command group made by CommandManager.CreateCommandGroupAndTabs; Dispose removes it, its tabs and its
	/// callbacks from the host.
	/// </summary>
	public class CommandGroup : IDisposable
	{
		internal SolidWorks.Interop.sldworks.CommandGroup _commandGroup;
		readonly CommandManager _manager;

		/// <summary>The group's items by the number their callback strings carry.</summary>
		internal Dictionary<int, CommandItem> Items = new Dictionary<int, CommandItem>();
		internal List<CommandTab> Tabs = new List<CommandTab>();

		internal CommandGroup(CommandManager manager, SolidWorks.Interop.sldworks.CommandGroup commandGroup)
		{
			_manager = manager;
			_commandGroup = commandGroup;
		}

		public void Dispose()
		{
			if (_commandGroup == null)
				return;
			_manager.Remove(this);
			_commandGroup = null;
		}
	}
}
