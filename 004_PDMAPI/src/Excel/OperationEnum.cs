namespace PDM_API.Excel
{
    /// <summary>
    /// Parsed from the OPERATION column by member name or number, so renaming a member breaks
    /// sheets that use the old name.
    /// </summary>
    public enum OperationEnum
    {
        /// <summary>
        /// Create custom property if not exist
        /// </summary>
        Add = 0,

        /// <summary>
        /// Create or replace custom property
        /// </summary>
        AddOrReplace = 1,

        /// <summary>
        /// Create custom property only if not exist
        /// </summary>
        AddIfMissing = 2,

        /// <summary>
        /// Replace custom property only if exists
        /// </summary>
        Replace = 3,

        /// <summary>
        /// Delete custom property
        /// </summary>
        Delete = 4
    }
}
