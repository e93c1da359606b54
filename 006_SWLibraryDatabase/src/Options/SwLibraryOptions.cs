/*
 * Common command-line options for the scan, fix and merge option classes, extending PdmOptions
 * with the function to run, the database path and switches that narrow or tune the work.
 */
using System.Threading.Tasks;
using CommandLine;     
using PDM_API.Options;

namespace SWLibraryDatabase.Options
{
	public class SwLibraryOptions: PdmOptions
	{
		/// <summary>
		/// Has no Option attribute, so the command-line parser does not fill it.
		/// </summary>
		public OptionsBase BaseOptions { get; set; }
		/// <summary>
		/// Marked required, so a command line without it is rejected even though Scan is set as the
		/// default.
		/// </summary>
		[Option(HelpText = "FunctionType", Required = true)]
		public FunctionEnum Function { get; set; } = FunctionEnum.Scan;

		[Option(HelpText = "Solidworks library database that contains scanned meta data.", Required = true)]
		public string LibDbPath { get; set; }


	  [Option(HelpText = "Whether LibraryDir is located in PDM system", Required = false)]
	  public bool InPdm { get; set; } = false;
  
    /// <summary>
    /// The DoNot switches are inverted: left unset, the upgrade or reference processing stays on.
    /// </summary>
    [Option(HelpText = "Whether to upgrade document path into dir and filename", Required = false)]
		public bool DoNotUpgradeDocumentPath { get; set; } = false;

    [Option(HelpText = "Whether to upgrade document references path into dir and filename", Required = false)]
    public bool DoNotUpgradeReferencePath { get; set; } = false;

    [Option(HelpText = "Whether to process all references to determine if they exists in documents", Required = false)]
    public bool DoNotProcessReferences { get; set; } = false;

    /// <summary>
    /// NoAsm, NoPrt and NoDrw each leave out one document kind when true.
    /// </summary>
    [Option(HelpText = "Without assemblies", Required = false)]
    public bool NoAsm { get; set; } = false;
    [Option(HelpText = "Without parts", Required = false)]
    public bool NoPrt { get; set; } = false;
    [Option(HelpText = "Without drawings", Required = false)]
    public bool NoDrw { get; set; } = false;

    /// <summary>
    /// A larger batch means fewer commits but more pending changes held at once.
    /// </summary>
    [Option(HelpText = "Batch size - how many document are commited to database at the once", Required = false)]
    public int BatchSize { get; set; } = 1000;

    /// <summary>
    /// The default of 1 means a single worker.
    /// </summary>
    [Option(HelpText = "Parallelism ( number of processes, threads in multi process/thread routines", Required = false)]
    public int Parallel { get; set; } = 1;
  }
}
