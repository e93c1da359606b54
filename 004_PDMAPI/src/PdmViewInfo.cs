/*
 * Read-only wrapper over a vault view info struct, exposing its vault name, IDs, local path and
 * login state.
 */
namespace PDM_API
{
    public class PdmViewInfo
    {
        private EPDM.Interop.epdm.EdmViewInfo _viewInfo;

        public PdmViewInfo(EPDM.Interop.epdm.EdmViewInfo viewInfo)
        {
            _viewInfo = viewInfo;
        }

        public string ValueName { get { return _viewInfo.mbsVaultName; } }
        public string ViewId { get { return _viewInfo.mbsViewID; } }
        public string VaultId { get { return _viewInfo.mbsVaultID; } }
        public string Path { get { return _viewInfo.mbsPath; } }
        /// <summary>
        /// Any nonzero flag counts as logged in.
        /// </summary>
        public bool LoggedIn { get { return _viewInfo.mbLoggedIn != 0; } }

    }
}
