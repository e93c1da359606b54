/*
 * Options for merging a second library database, named by MergePath, into the base one.
 */
using CommandLine;

namespace SWLibraryDatabase.Options
{
  public class SwLibraryMergeDatabaseOptions : SwLibraryOptions
  {
    [Option(HelpText = "Solidworks library database that will be merged to base database.", Required = true)]
    public string MergePath { get; set; }
  }
}
