/*
 * Selectable top-level operation kinds, numbered implicitly from 0 in declaration order.
 */
using CommandLine;

namespace PDM_API.Options
{    
    public enum OperationType
    {        
        SwLibrary,

        Users,

        MigrateFiles,

        Rename
    }  
}
