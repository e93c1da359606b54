using System;
using System.Collections.Generic;
using System.Linq;

namespace SW_API.Addin
{
	/// <summary>
	/// The add-in's commands in the host: a command group per call of CreateCommandGroupAndTabs with a tab per
	/// document type, and the host's callbacks ("Callback(n)", "EnableCallback(n)") routed to the items.
	/// </summary>
	public class CommandManager : IDisposable
	{
		internal SolidWorks.Interop.sldworks.CommandManager _commandManager;
		readonly SldWorks _swApp;
		readonly List<CommandGroup> _groups = new List<CommandGroup>();
		int _lastItem, _lastUserID;

		public CommandManager(SldWorks swApp, int cookie)
		{
			_swApp = swApp;
			_commandManager = swApp._sldWorks.GetCommandManager(cookie);
		}

		/// <summary>
		/// Creates the group with the commands in sort order, the icons of the image strip at imagesPath, and a tab
		/// titled like the group for each document type for which a command is visible. The host keeps no earlier
		/// layout of a group, so ignorePreviousVersion has nothing to ignore.
		/// </summary>
		public CommandGroup CreateCommandGroupAndTabs(string title, string subTitle, string description, string imagesPath, List<CommandItem> commands, bool ignorePreviousVersion, bool showInContextMenu)
		{
			var swGroup = _commandManager.CreateCommandGroup(++_lastUserID, title, subTitle, description);
			swGroup.IconList = imagesPath;
			swGroup.ShowInContextMenu = showInContextMenu;
			var group = new CommandGroup(this, swGroup);
			var ids = new Dictionary<CommandItem, int>();
			foreach (var item in commands.OrderBy(c => c.CommandTabSortNumber))
			{
				group.Items.Add(++_lastItem, item);
				int index = swGroup.AddCommandItem(item.Name, item.Hint, item.Tooltip, item.ImageIndex, "Callback(" + _lastItem + ")", "EnableCallback(" + _lastItem + ")");
				ids.Add(item, swGroup.get_CommandID(index));
			}
			swGroup.Activate();

			foreach (var type in new[] { DocumentTypes.PART, DocumentTypes.ASSEMBLY, DocumentTypes.DRAWING })
			{
				var tabIds = ids.Where(kv => kv.Key.IsVisibleFor(type)).Select(kv => kv.Value).ToArray();
				if (tabIds.Length == 0)
					continue;
				var tab = new CommandTab(_commandManager.AddCommandTab((int)type, title));
				tab.AddCommandTabBox().AddCommands(tabIds, tabIds.Select(id => (int)CommandTabButtonTextDisplay.IconWithTextBelow).ToArray());
				group.Tabs.Add(tab);
			}
			_groups.Add(group);
			return group;
		}

		/// <summary>Runs the OnClick of the item the callback string names.</summary>
		public void Callback(string arg)
		{
			Find(arg)?.OnClick?.Invoke();
		}

		/// <summary>1 when the item is visible for the active document's type, else 0 (also with no document).</summary>
		public int EnableCallback(string arg)
		{
			var item = Find(arg);
			var doc = _swApp.GetActiveDocument();
			if (item == null || doc == null)
				return 0;
			var type = doc.IsPart ? DocumentTypes.PART : doc.IsAssembly ? DocumentTypes.ASSEMBLY : doc.IsDrawing ? DocumentTypes.DRAWING : DocumentTypes.NONE;
			return item.IsVisibleFor(type) ? 1 : 0;
		}

		CommandItem Find(string arg)
		{
			int n = int.Parse(arg);
			return _groups.Select(g => g.Items.TryGetValue(n, out var item) ? item : null).FirstOrDefault(item => item != null);
		}

		internal void Remove(CommandGroup group)
		{
			foreach (var tab in group.Tabs)
			{
				_commandManager.RemoveCommandTab(tab._commandTab);
				tab.Dispose();
			}
			_commandManager.RemoveCommandGroup(group._commandGroup.UserID);
			_groups.Remove(group);
		}

		public void Dispose()
		{
			foreach (var group in _groups.ToList())
				group.Dispose();
		}
	}
}
