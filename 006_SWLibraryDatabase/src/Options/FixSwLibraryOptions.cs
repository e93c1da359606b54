/*
 * Command-line options for fixing a library, requiring both the Excel rules file and the library
 * directory.
 */
using CommandLine;

namespace SWLibraryDatabase.Options
{
  public class FixSwLibraryOptions : SwLibraryOptions
  {
    [Option(HelpText = "Excel path that contains rules what to fix in library", Required = true)]
    public string InputExcelPath { get; set; }


    [Option(HelpText = "Directory where all solidworks files are stored.", Required = true)]
    public string LibraryDir { get; set; }
  }
}
