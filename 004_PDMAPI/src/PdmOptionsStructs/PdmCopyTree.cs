namespace PDM_API.PdmOptionsStructs
{
    /// <summary>
    /// Options for a copy-tree operation, turned into the interop struct by ToPdmStruct.
    /// </summary>
    public class PdmCopyTree
    {
        /// <summary>
        /// File name prefix(string)
        /// </summary>
        public string Prefix { get; set; } = "";

        /// <summary>
        /// File name suffix(string)
        /// </summary>
        public string Suffix { get; set; } = "";

        /// <summary>
        /// Include drawings flag
        /// </summary>
        public bool IncludeDrawings { get; set; } = true;

        /// <summary>
        /// Use latest versions flag
        /// </summary>
        public bool UseLatestVersion { get; set; } = true;

        /// <summary>
        /// The interop struct takes numeric flags, so true becomes 1 and false becomes 0.
        /// </summary>
        internal EPDM.Interop.epdm.EdmCopyTreeOptions ToPdmStruct()
        {
            return new EPDM.Interop.epdm.EdmCopyTreeOptions
            {
                mbsPrefix = Prefix,
                mbsSuffix = Suffix,
                mbIncludeDrawings = (short)(IncludeDrawings==true ? 1 : 0),
                mbUseLatestVersion = (short)(UseLatestVersion == true ? 1 : 0),
            };
        }
    }
}
