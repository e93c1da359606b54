/*
 * Numeric command type codes: a menu command and several task command kinds.
 */
namespace PDM_API.AddIn
{
    public enum CmdType
    {
        Menu = 1,
        TaskSetup = 40,
        TaskSetupButton = 41,
        TaskRun = 43,
        TaskDetails = 42,
        TaskLaunch = 44,
        TaskLaunchButton = 45
    }
}
