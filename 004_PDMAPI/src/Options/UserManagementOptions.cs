/*
 * Options for the user import: the workbook of user definitions and an optional readme to place in
 * each home folder.
 */
using CommandLine;

namespace PDM_API.Options
{
    public class UserManagementOptions: PdmOptions
    {
        [Option(HelpText = "Excel path that contains user definitions", Required = true)]
        public string InputExcelPath { get; set; }

        [Option(HelpText = "Excel path that contains user definitions", Required=false)]
        public string InputUserReadmePath { get; set; }
    }
}
