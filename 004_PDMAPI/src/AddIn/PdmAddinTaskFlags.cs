using System.Threading.Tasks;

namespace PDM_API.AddIn
{
    //
    // Summary:
    //     This enumeration specifies capabilities of an add-in task to PDM Professional.
    public enum PdmAddinTaskFlags
    {
        //
        // Summary:
        //     No supported capabilities.
        Nothing = 0,
        //
        // Summary:
        //     Task supports change of state.
        SupportsChangeState = 16,
        //
        // Summary:
        //     Task supports initialization and execution.
        SupportsInitExec = 2,
        //
        // Summary:
        //     Task supports specifying task item details.
        SupportsDetails = 4,
        //
        // Summary:
        //     Task supports scheduling.
        SupportsScheduling = 8,
        //
        // Summary:
        //     Task supports task-specific setup form.
        SupportsInitForm = 1
    }
}
