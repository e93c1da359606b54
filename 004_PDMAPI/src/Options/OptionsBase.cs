/*
 * Options shared by every command: the chosen operation, logging and dry run.
 */
using CommandLine;

namespace PDM_API.Options
{
    public class OptionsBase
    {
        /// <summary>
        /// Positional value 0, so the operation is the first bare word on the command line, and it
        /// is required.
        /// </summary>
        [Value(0, MetaName = "operation type", HelpText = "Main operation type", Required = true)]
        public OperationType OperationType { get; set; }

        [Option(HelpText = "Whether to log event", Required = false)]
        public bool Log { get; set; }

        [Option(HelpText = "Custom defined log path", Required = false)]
        public string LogPath { get; set; }

        [Option(HelpText = "Dry run command(pass through)", Required = false)]
        public bool DryRun { get; set; }
    }
}
