namespace SW_API.Addin
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    ///     A command tab box represents a "row" of command buttons below the top row and above the second list of command buttons.
    /// </summary>
    public class CommandTabBox : SWComObject
    {
        /// <summary>
        /// The `as` cast yields null if the wrapped object is another type.
        /// </summary>
        internal SolidWorks.Interop.sldworks.CommandTabBox _commandTabBox
        {
            get
            {
                return this.ComObject as SolidWorks.Interop.sldworks.CommandTabBox;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandTabBox"/>
        /// class.
        /// </summary>
        /// <param name="commandTabBox">CommandTabBox object from which to create.</param>
        internal CommandTabBox(SolidWorks.Interop.sldworks.CommandTabBox commandTabBox)
            : base(commandTabBox, ReleaseMode.RM_RELEASE)
        {
        }

        /// <summary>
        /// Add a group of commands to this <see cref="CommandTabBox"/>.
        /// </summary>
        /// <param name="commandIDs">Array of command IDs to add.</param>
        /// <param name="textDisplayStyles">Array of constants to indicate where the
        /// command's text is displayed on the command manager button.</param>
        public bool AddCommands(int[] commandIDs, int[] textDisplayStyles)
        {
            // Both arrays and the result pass through unchanged. Lengths and nulls are not checked
            // here.
            return this._commandTabBox.AddCommands(commandIDs, textDisplayStyles);
        }
    }
}
