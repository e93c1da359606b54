using EPDM.Interop.epdm;
using System.Collections.Generic;

namespace PDM_API
{
    /// <summary>
    /// A reference as the file stores it; change IncludePath and pass it to PdmFile.UpdateRawReferences.
    /// </summary>
    public class PdmRawReference
    {
        private EdmRawReference _reference;

        public PdmRawReference(EdmRawReference reference)
        {
            _reference = reference;
        }

        public string IncludePath
        {
            get { return _reference.mbsIncludePath; }
            set { _reference.mbsIncludePath = value; }
        }

        public static EdmRawReference ToEdmRawReference(PdmRawReference reference)
        {
            return reference._reference;
        }
    }

    /// <summary>
    /// One referenced file in a reference tree, at its depth below the top file.
    /// </summary>
    public class PdmReference
    {
        internal int _level;
        internal IEdmReference10 _reference;

        public PdmReference(int level, IEdmReference10 reference)
        {
            _level = level;
            _reference = reference;
        }
    }

    public class PdmReferenceTree
    {
        public PdmReference Reference { get; set; }
        public List<PdmReferenceTree> Children { get; } = new List<PdmReferenceTree>();
    }
}
