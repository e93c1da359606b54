using System;
using System.Collections.Generic;
using EPDM.Interop.epdm;
using PDM_API;


namespace PDM_API
{
    public class PdmBatchUpdate : IDisposable
    {
        private IEdmBatchUpdate2 _updater;
        private PdmVault _vault;


        public void Dispose()
        {
            _updater = null;
            _vault = null;
        }

        public PdmBatchUpdate(PdmVault vault)
        {
            this._vault = vault;
            _updater = _vault.CreateUtility<IEdmBatchUpdate2>(EdmUtility.EdmUtil_BatchUpdate);            
        }

        /// <summary>
        /// Sets a variable in the vault for a given configuration.
        /// </summary>
        public void SetFileVariable(int fileId, string variableName, string configuration, object value)
        {
            PdmVariable var = _vault.GetVariable(variableName);
            if (var == null)
            {
                throw new NullReferenceException("Variable " + variableName + " not found in this vault's variable manager!");
            }

            var file = _vault.GetFileByID(fileId);

            if (!file.IsLocked)
            {
                throw new Exception("Cannot set file variable! File must be checked out first!");
            }

            _updater.SetVar(file.ID, var.ID, ref value, configuration);
        }

        private string getErrorString(IEdmVault5 vault, EdmBatchError2[] Errors)
        {
            List<string> errorStrs = new List<string>();

            string final = string.Empty;
            foreach (var er in Errors)
            {
                string constant;
                string msg;

                vault.GetErrorString(er.mlErrorCode, out constant, out msg);

                final += constant + " " + msg + Environment.NewLine;
            }

            return final;
        }

        public void Commit()
        {
            EdmBatchError2[] errors = null;
            var result = _updater.CommitUpdate(out errors);

            if (result > 0)
            {
                //Deal with errors.
                throw new Exception(getErrorString(this._vault._vault, errors));
            }
        }

    }
}
