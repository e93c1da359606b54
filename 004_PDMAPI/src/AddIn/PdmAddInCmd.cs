/*
 * Wrappers that turn the raw command struct and data array handed to the add-in into typed
 * properties. PdmAddInCmd keeps both as received and builds vault and data wrappers on each read.
 * Its Cancel setter changes only its own struct copy, which PdmAddIn.OnCmd copies back.
 * PdmAddInCmdData is an opaque carrier; the menu and task-launch views read the same numbered
 * slots from it, each giving them its own meaning.
 */
using EPDM.Interop.epdm;
using System;
using System.Collections.Generic;

namespace PDM_API.AddIn
{
    public class PdmAddInCmd
    {
        internal EdmCmd _edmCmd;
        internal EdmCmdData[] _edmCmdData;

        internal PdmAddInCmd(EdmCmd edmCmd, EdmCmdData[] edmCmdData)
        {
            _edmCmd = edmCmd;
            _edmCmdData = edmCmdData;
        }

        /// <summary>
        /// A new wrapper around the command's vault is built on every read.
        /// </summary>
        public PdmVault PdmVault
        {
            get
            {
                return new PdmVault((IEdmVault5)_edmCmd.mpoVault);
            }
        }

        public object CmdType
        {
            get
            {
                return _edmCmd.meCmdType;
            }
        }

        public string Comment
        {
            get
            {
                return _edmCmd.mbsComment;
            }
        }
        public object Extra
        {
            get
            {
                return _edmCmd.mpoExtra;
            }
        }

        public bool Cancel
        {
            get
            {
                // Any nonzero value reads as true.
                return Convert.ToBoolean(_edmCmd.mbCancel);
            }

            set
            {
                // The struct is held as a copy; OnCmd hands its Cancel back to the vault.
                _edmCmd.mbCancel = Convert.ToInt16(value);
            }
        }

        /// <summary>
        /// Built fresh on each read; with no data array it is an empty list.
        /// </summary>
        public List<PdmAddInCmdData> CmdData
        {
            get
            {
                var datas = new List<PdmAddInCmdData>();
                if (_edmCmdData != null)
                {
                    foreach (var d in _edmCmdData)
                    {
                        datas.Add(new PdmAddInCmdData(d));
                    }
                }
                return datas;
            }
        }
    }

    public class PdmAddInCmdData
    {
        internal EdmCmdData _edmCmdData;
        internal PdmAddInCmdData(EdmCmdData edmCmdData)
        {
            _edmCmdData = edmCmdData;
        }
    }

    /// <summary>
    /// Menu-command view: the three object ID slots hold file, folder and parent folder, and string
    /// slot 1 holds the name.
    /// </summary>
    public class PdmAddInCmdData_Menu
    {
        internal EdmCmdData _edmCmdData;
        public PdmAddInCmdData_Menu(PdmAddInCmdData cmdData)
        {
            _edmCmdData = cmdData._edmCmdData;
        }

        public int FileID
        {
            get
            {
                return _edmCmdData.mlObjectID1;
            }
        }

        public int FolderID
        {
            get
            {
                return _edmCmdData.mlObjectID2;
            }
        }

        public int ParentFolderID
        {
            get
            {
                return _edmCmdData.mlObjectID3;
            }
        }

        public string Name
        {
            get { return _edmCmdData.mbsStrData1; }

        }

        public string FullPath
        {
            get
            {
                // Uses the static vault set by PdmAddIn, so it works only after registration or a
                // command has run.
                return PdmAddIn.PdmVault.GetFileByID(FileID).GetLocalPath();
            }
        }
    }

    /// <summary>
    /// Task-launch view: here object ID slot 2 is the parent folder, and the path comes straight
    /// from string slot 1.
    /// </summary>
    public class PdmAddInCmdData_TaskRunLaunch
    {
        internal EdmCmdData _edmCmdData;
        public PdmAddInCmdData_TaskRunLaunch(PdmAddInCmdData cmdData)
        {
            _edmCmdData = cmdData._edmCmdData;
        }

        public int FileID
        {
            get
            {
                return _edmCmdData.mlObjectID1;
            }
        }

        public int ParentFolderID
        {
            get
            {
                return _edmCmdData.mlObjectID2;
            }
        }

        public string FullPath => _edmCmdData.mbsStrData1;
        public int ObjectType => _edmCmdData.mlLongData1;
    }
}
