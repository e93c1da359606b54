/*
 * Command-line options for a scan, adding the required directory that holds the files.
 */
using CommandLine;

namespace SWLibraryDatabase.Options
{
  public class SwLibraryScanDatabaseOptions : SwLibraryOptions
  {
    [Option(HelpText = "Directory where all solidworks files are stored.", Required = true)]
    public string LibraryDir { get; set; }
  }
}
