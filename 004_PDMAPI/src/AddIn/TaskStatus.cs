using System.Threading.Tasks;

namespace PDM_API.AddIn
{
    //
    // Summary:
    //     This enumeration defines status of a PDM Professional task item.
    public enum TaskStatus
    {
        //
        // Summary:
        //     Specifies that task item is finished successfully.
        OK = 7,
        //
        // Summary:
        //     Specifies that task item has failed.
        Failed = 9,
        //
        // Summary:
        //     Specifies that task item running has been suspended.
        Suspended = 5,
        //
        // Summary:
        //     Specifies that task item is running.
        Running = 3
    }
}
