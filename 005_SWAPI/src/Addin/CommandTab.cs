namespace SW_API.Addin
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides information about command tabs in the SOLIDWORKS software.
    /// </summary>
    public class CommandTab : SWComObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandTab"/>
        /// class.
        /// </summary>
        /// <param name="commandTab">CommandTab object from which to create.</param>
        internal CommandTab(SolidWorks.Interop.sldworks.CommandTab commandTab)
            : base(commandTab, ReleaseMode.RM_RELEASE)
        {
        }

        /// <summary>
        /// The `as` cast yields null if the wrapped object is another type, and every member below
        /// would then throw NullReferenceException.
        /// </summary>
        internal SolidWorks.Interop.sldworks.CommandTab _commandTab
        {
            get
            {
                return this.ComObject as SolidWorks.Interop.sldworks.CommandTab;
            }
        }

        /// <summary>
        /// Boxes cached by caller-chosen id. Only GetOrCreateTabBox fills this map, so wrappers
        /// returned by the other methods are not disposed by Dispose here.
        /// </summary>
        private Dictionary<int, CommandTabBox> mBoxes = new Dictionary<int, CommandTabBox>();

        /// <summary>
        /// Gets or sets whether this <see cref="CommandTab"/> is currently
        /// active.
        /// </summary>
        public bool Active
        {
            get
            {
                return this._commandTab.Active;
            }

            set
            {
                this._commandTab.Active = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of this <see cref="CommandTab"/>.
        /// </summary>
        public string Name
        {
            get
            {
                return this._commandTab.Name;
            }

            set
            {
                this._commandTab.Name = value;
            }
        }

        /// <summary>
        /// Gets or sets whether this <see cref="CommandTab"/> is currently
        /// visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this._commandTab.Visible;
            }

            set
            {
                this._commandTab.Visible = value;
            }
        }

        /// <summary>
        /// The id is only a local key and is never passed to SOLIDWORKS. The first call for an id
        /// adds a new box to the tab, and later calls return that same wrapper.
        /// </summary>
        public CommandTabBox GetOrCreateTabBox(int tabBoxId)
        {
            if (!mBoxes.TryGetValue(tabBoxId, out var commandTabBox))
            {
                commandTabBox = new CommandTabBox(this._commandTab.AddCommandTabBox());
                mBoxes.Add(tabBoxId, commandTabBox);
            }

            return commandTabBox;
        }

        /// <summary>
        /// Adds a <see cref="CommandTabBox"/> to a command tab.
        /// </summary>
        /// <returns>Added <see cref="CommandTabBox"/> object, if successful; null if
        /// unsuccessful.</returns>
        public CommandTabBox AddCommandTabBox()
        {
            // Each call adds another box and returns a new wrapper that is not cached, so the
            // caller owns its disposal.
            return new CommandTabBox(this._commandTab.AddCommandTabBox());
        }

        /// <summary>
        /// Adds a separator to a <see cref="CommandTabBox"/>.
        /// </summary>
        /// <param name="commandTabBoxIn"><see cref="CommandTabBox"/> object that
        /// represents the command tab box to which to add the separator.</param>
        /// <param name="commandID">Command ID.</param>
        /// <returns>Added <see cref="CommandTabBox"/> object, if successful; null, if
        /// unsuccessful.</returns>
        public CommandTabBox AddSeparator(
            CommandTabBox commandTabBoxIn,
            int commandID)
        {
            // A new wrapper is created every time, even if the returned box is the one passed in.
            return new CommandTabBox(
                this._commandTab.AddSeparator(commandTabBoxIn._commandTabBox, commandID));
        }

        /// <summary>
        /// Gets the command tab boxes in this <see cref="CommandTab"/>.
        /// </summary>
        /// <returns><see cref="CommandTabBox"/> objects that represent the
        /// command tab boxes in this command tab.</returns>
        public List<CommandTabBox> GetCommandTabBoxes()
        {
            List<CommandTabBox> commandTabBoxes = new List<CommandTabBox>();

            // If the returned value is null or not an object array, Array.ForEach throws
            // ArgumentNullException. Every call creates fresh wrappers for the caller to dispose.
            System.Array.ForEach(
                this._commandTab.CommandTabBoxes() as object[],
                ctb => { commandTabBoxes.Add(new CommandTabBox((SolidWorks.Interop.sldworks.CommandTabBox)ctb)); });
            return commandTabBoxes;
        }

        /// <summary>
        /// Gets the number of command tab boxes in this <see cref="CommandTab"/>.
        /// </summary>
        /// <returns>Number of command tab boxes in of this command tab.</returns>
        public int GetCommandTabBoxCount()
        {
            return this._commandTab.GetCommandTabBoxCount();
        }

        /// <summary>
        /// Removes a command tab box from this <see cref="CommandTab"/>.
        /// </summary>
        /// <param name="commandTabBox"><see cref="CommandTabBox"/> object that
        /// represents the command tab box to remove.</param>
        public void RemoveCommandTabBox(CommandTabBox commandTabBox)
        {
            // This removes the box from SOLIDWORKS only. A wrapper cached under some id stays in
            // mBoxes, and GetOrCreateTabBox keeps returning it.
            this._commandTab.RemoveCommandTabBox(commandTabBox._commandTabBox);
        }

        /// <summary>
        /// Cached boxes are released before the tab itself. After this, mBoxes is null, so a second
        /// Dispose or a later GetOrCreateTabBox throws.
        /// </summary>
        public override void Dispose()
        {
            foreach (var kv in mBoxes)
            {
                kv.Value?.Dispose();
            }

            mBoxes.Clear();
            mBoxes = null;
            base.Dispose();
        }
    }
}
