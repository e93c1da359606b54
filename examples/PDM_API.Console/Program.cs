using CommandLine;
using PDM_API.Options;

namespace PDM_API.Console
{
    /// <summary>
    /// The PDM admin console: the first value names the operation, the options are those of its class.
    /// Usage: PDM_API.Console.exe Users --inputexcelpath users.xlsx [--vaultname name] [--inputuserreadmepath readme.txt]
    ///        PDM_API.Console.exe Rename --excelconfigpath rename.xlsx --sqlserverconnectionstring "..." [--vaultname name]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The operation is read first, past the options of the operation's own class.
            var operation = new Parser(s => { s.IgnoreUnknownArguments = true; s.HelpWriter = System.Console.Error; })
                .ParseArguments<OptionsBase>(args).MapResult(o => (OperationType?)o.OperationType, _ => null);
            var parser = new Parser(s => s.HelpWriter = System.Console.Error);
            switch (operation)
            {
                case null:
                    return 1;
                case OperationType.Users:
                    return parser.ParseArguments<UserManagementOptions>(args).MapResult(o => { new UserManagement(o).Execute(); return 0; }, _ => 1);
                case OperationType.Rename:
                    return parser.ParseArguments<PdmOptions>(args).MapResult(o => { new RenameManagement(o).Execute(); return 0; }, _ => 1);
                default:
                    System.Console.Error.WriteLine("Operation " + operation + " has no implementation.");
                    return 1;
            }
        }
    }
}
