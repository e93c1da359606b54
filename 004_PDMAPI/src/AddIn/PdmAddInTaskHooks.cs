/*
 * Thin wrappers over the task interfaces of the PDM API, used when an add-in runs as a task.
 * PdmAddInTaskProperties holds the task's setup data: flags, user-defined values, and the setup
 * pages and menu commands it registers. PdmAddInTaskSetupPage and PdmAddInTaskMenuCmd build the
 * structs those calls take. PdmAddInTaskInstance is used while a task runs, to read and write
 * values and to report status and progress.
 */
using EPDM.Interop.epdm;
using System.Collections.Generic;
using System.Linq;

namespace PDM_API.AddIn
{
    public class PdmAddInTaskInstance
    {
        internal IEdmTaskInstance _edmTaskInstance;
        internal PdmAddInTaskInstance(IEdmTaskInstance edmTaskProperties)
        {
            _edmTaskInstance = edmTaskProperties;
        }

        /// <summary>
        /// Casts the untyped object the API hands over; anything not implementing IEdmTaskInstance
        /// throws InvalidCastException.
        /// </summary>
        public PdmAddInTaskInstance(object edmTaskProperties)
        {
            _edmTaskInstance = (IEdmTaskInstance)edmTaskProperties;
        }

        public string GetUserDefinedValue(string name)
        {
            // The stored value is returned through ToString, whatever its type.
            return _edmTaskInstance.GetValEx(name).ToString();
        }

        public void SetUserDefinedValue(string name, string value)
        {
            _edmTaskInstance.SetValEx(name, value);
        }

        /// <summary>
        /// Status is cast by number to the API's enum, and the message goes last, after the error
        /// code and text.
        /// </summary>
        public void SetStatus(TaskStatus status, string message, int errorCode = 0, string errorMessage = "")
        {
            _edmTaskInstance.SetStatus((EdmTaskStatus)status, errorCode, errorMessage, null, message);
        }

        /// <summary>
        /// Parameters are reordered here: the API takes max, then position, then description.
        /// </summary>
        public void SetProgressRange(int max, string desc, int pos = 0)
        {
            _edmTaskInstance.SetProgressRange(max, pos, desc);
        }

        public void SetProgressPos(int pos, string desc)
        {
            _edmTaskInstance.SetProgressPos(pos, desc);
        }
    }

    public class PdmAddInTaskProperties
    {
        internal IEdmTaskProperties _edmTaskProperties;
        internal PdmAddInTaskProperties(IEdmTaskProperties edmTaskProperties)
        {
            _edmTaskProperties = edmTaskProperties;
        }

        public PdmAddInTaskProperties(object edmTaskProperties)
        {
            _edmTaskProperties = (IEdmTaskProperties)edmTaskProperties;
        }

        public int TaskFlags { get { return _edmTaskProperties.TaskFlags; } set { _edmTaskProperties.TaskFlags = value; } }

        /// <summary>
        /// Replaces every flag with the given value; to add one flag, combine it with TaskFlags
        /// first, e.g. TaskFlags | flag.
        /// </summary>
        public void SetTaskFlag(int flag)
        {
            _edmTaskProperties.TaskFlags = flag;
        }

        public string GetUserDefinedValue(string name)
        {
            return _edmTaskProperties.GetValEx(name).ToString();
        }

        public void SetUserDefinedValue(string name, string value)
        {
            _edmTaskProperties.SetValEx(name, value);
        }

        /// <summary>
        /// Sends a one-element array holding this page's struct.
        /// </summary>
        public void SetSetupPage(PdmAddInTaskSetupPage setupPage)
        {
            var setupPages = new[] { setupPage._edmTaskSetupPage };
            _edmTaskProperties.SetSetupPages(setupPages);
        }

        /// <summary>
        /// Each wrapper's struct is pulled out in list order; an empty list sends an empty array.
        /// </summary>
        public void SetSetupPages(List<PdmAddInTaskSetupPage> setupPages)
        {
            var pages = setupPages.Select(sp => sp._edmTaskSetupPage).ToArray();
            _edmTaskProperties.SetSetupPages(pages);
        }

        /// <summary>
        /// Sends a one-element array; SetMenuCmds does the same for a list, in list order.
        /// </summary>
        public void SetMenuCmd(PdmAddInTaskMenuCmd menuCmd)
        {
            var menuCmds = new[] { menuCmd._edmTaskMenuCmd };
            _edmTaskProperties.SetMenuCmds(menuCmds);
        }

        public void SetMenuCmds(List<PdmAddInTaskMenuCmd> menuCmds)
        {
            var cmds = menuCmds.Select(mc => mc._edmTaskMenuCmd).ToArray();
            _edmTaskProperties.SetMenuCmds(cmds);
        }
    }

    public class PdmAddInTaskSetupPage
    {
        internal EdmTaskSetupPage _edmTaskSetupPage;
        internal PdmAddInTaskSetupPage(EdmTaskSetupPage edmTaskSetupPage)
        {
            _edmTaskSetupPage = edmTaskSetupPage;
        }

        /// <summary>
        /// Starts from an empty struct, which the setters below fill.
        /// </summary>
        public PdmAddInTaskSetupPage()
        {
            _edmTaskSetupPage = new EdmTaskSetupPage();
        }

        public string PageName { get { return _edmTaskSetupPage.mbsPageName; } set { _edmTaskSetupPage.mbsPageName = value; } }
        public int PageWndHandle { get { return _edmTaskSetupPage.mlPageHwnd; } set { _edmTaskSetupPage.mlPageHwnd = value; } }
        public object PageUserControl { get { return _edmTaskSetupPage.mpoPageImpl; } set { _edmTaskSetupPage.mpoPageImpl = value; } }
    }

    /// <summary>
    /// Builds one menu command struct for SetMenuCmd or SetMenuCmds through its property setters.
    /// </summary>
    public class PdmAddInTaskMenuCmd
    {
        internal EdmTaskMenuCmd _edmTaskMenuCmd;
        public PdmAddInTaskMenuCmd()
        {
            _edmTaskMenuCmd = new EdmTaskMenuCmd();
        }

        internal PdmAddInTaskMenuCmd(EdmTaskMenuCmd edmTaskMenuCmd)
        {
            _edmTaskMenuCmd = edmTaskMenuCmd;
        }

        public string MenuString { get { return _edmTaskMenuCmd.mbsMenuString; } set { _edmTaskMenuCmd.mbsMenuString = value; } }
        public string StatusBarHelp { get { return _edmTaskMenuCmd.mbsStatusBarHelp; } set { _edmTaskMenuCmd.mbsStatusBarHelp = value; } }
        public int CmdID { get { return _edmTaskMenuCmd.mlCmdID; } set { _edmTaskMenuCmd.mlCmdID = value; } }
        public int MenuFlags { get { return _edmTaskMenuCmd.mlEdmMenuFlags; } set { _edmTaskMenuCmd.mlEdmMenuFlags = value; } }
    }
}
