using EPDM.Interop.epdm;

namespace PDM_API
{
    /// <summary>
    /// Wraps one PDM variable. Its ID is read on every access.
    /// </summary>
    public class PdmVariable
    {
        internal IEdmVariable5 _variable;

        public PdmVariable(IEdmVariable5 variable)
        {
            _variable = variable;
        }

        public int ID
        {
            get { return _variable.ID; }
        }
    }

    /// <summary>
    /// Keeps the PDM revision for code inside this assembly only.
    /// </summary>
    public class PdmRevision
    {
        internal IEdmRevision5 _revision;

        public PdmRevision(IEdmRevision5 revision)
        {
            _revision = revision;
        }
    }
}
