/*
 * Base class for a PDM vault add-in; subclasses fill in the add-in info, menu commands and hooks.
 * When the vault asks for add-in info, it stores a vault wrapper in the static PdmVault, copies
 * the info fields, and registers every menu command and every hook with the command manager. Each
 * later command is wrapped, handed to the subclass's OnCmd, and its cancel flag copied back. Any
 * exception is turned into one message for OnCmdError. PdmAddInInfo must be set before
 * registration, because its fields are read without a check.
 */
using EPDM.Interop.epdm;
using System;
using System.Collections.Generic;

namespace PDM_API.AddIn
{
    public abstract class PdmAddIn : IEdmAddIn5
    {
        /// <summary>
        /// Static, so it is shared by all instances and read by PdmAddInCmdData_Menu.FullPath;
        /// OnCmd re-points it to each command's vault.
        /// </summary>
        public static PdmVault PdmVault { get; private set; }

        public List<CmdType> CommandHooks { get; set; } = new List<CmdType>();
        public Dictionary<int, string> MenuCommands { get; set; } = new Dictionary<int, string>();
        public PdmAddInInfo PdmAddInInfo { get; set; }

        void IEdmAddIn5.GetAddInInfo(ref EdmAddInInfo poInfo, IEdmVault5 poVault, IEdmCmdMgr5 poCmdMgr)
        {
            PdmVault = new PdmVault(poVault);

            poInfo.mbsAddInName = PdmAddInInfo.AddInName;
            poInfo.mbsCompany = PdmAddInInfo.Company;
            poInfo.mbsDescription = PdmAddInInfo.Description;
            poInfo.mlAddInVersion = PdmAddInInfo.AddInVersion;
            poInfo.mlRequiredVersionMajor = PdmAddInInfo.RequiredVersionMajor;
            poInfo.mlRequiredVersionMinor = PdmAddInInfo.RequiredVersionMinor;
            foreach (var menuCmd in MenuCommands)
            {
                poCmdMgr.AddCmd(menuCmd.Key, menuCmd.Value,
                    (int)EdmMenuFlags.EdmMenu_Nothing, "",
                    "", -1, 0);
            }
            foreach (var hook in CommandHooks)
            {
                poCmdMgr.AddHook((EdmCmdType)hook, null);
            }
        }

        void IEdmAddIn5.OnCmd(ref EdmCmd poCmd, ref EdmCmdData[] ppoData)
        {
            try
            {
                var cmd = new PdmAddInCmd(poCmd, ppoData);
                PdmVault = cmd.PdmVault;
                OnCmd((CmdType)poCmd.meCmdType, cmd);
                // Without this copy, a Cancel set by the subclass would be lost, because the
                // wrapper holds its own copy of the struct.
                poCmd.mbCancel = cmd._edmCmd.mbCancel;
            }
            catch (Exception ex)
            {
                OnCmdError((CmdType)poCmd.meCmdType, $"Error OnCmd (ID:{poCmd.mlCmdID} {poCmd.mbsComment}): {ex.Message}{Environment.NewLine}{ex.StackTrace}");
            }
        }

        public abstract void OnCmd(CmdType cmdType, PdmAddInCmd cmd);
        public abstract void OnCmdError(CmdType cmdType, string errMsg);
    }
}
