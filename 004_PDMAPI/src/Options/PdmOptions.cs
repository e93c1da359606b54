/*
 * Vault-related options added on top of the shared ones, for commands that work on a PDM vault.
 */
using CommandLine;

namespace PDM_API.Options
{
    public class PdmOptions : OptionsBase
    {
        /// <summary>
        /// Passed to LoginIfNeeded by both management classes.
        /// </summary>
        [Option(HelpText = "Vault name to log to", Required = false)]
        public string VaultName { get; set; }

        [Option(HelpText = "Vault name to log to", Required = false)]
        public bool PdmGetAll { get; set; }

        /// <summary>
        /// RenameManagement opens this connection to read and update the Projects and Documents
        /// tables.
        /// </summary>
        [Option(HelpText = "Connection string to perform direct sql queries. READONLY - only", Required = false)]
        public string SqlServerConnectionString { get; set; }

        [Option(HelpText = "Connection string to perform direct sql queries. READONLY - only", Required = false)]
        public bool EnsureNoDuplicates { get; set; }

        [Option(HelpText = "Before fixes are performed ensure all files are checkedin", Required = false)]
        public bool EnsureFilesCheckedIn { get; set; }

        [Option(HelpText = "Operations that requires files to be checked-in can be overriden by this flag", Required = false)]
        public bool IgnoreCheckedOutFiles { get; set; }

        /// <summary>
        /// RenameManagement loads its rename rules from this workbook.
        /// </summary>
        [Option(HelpText = "If specified then additional processing based on excel data is enabled", Required = false)]
        public string ExcelConfigPath { get; set; }
    }
}
