/*
 * Defines the command-line function choices and a bit-flag set for the state of a document
 * reference.
 */
using CommandLine;

namespace SWLibraryDatabase.Options
{
  public enum FunctionEnum
  {
    Scan,
    Fix,
    MergeDb,
    UpgradeDatabase,
    FixPdmReferenceFromDb,
    CheckSolidworksFileLicense
  }
}

namespace SWLibraryDatabase.Models
{ 
  /// <summary>
  /// Powers of two, so states combine, e.g. Duplicate | Missing is 0x14.
  /// </summary>
  [System.Flags]
  public enum ReferenceFlags
  {
    None = 0x0,
    OK = 0x1,
    Outside = 0x2,
    Duplicate = 0x4,
    Cyclic = 0x8,
    Missing = 0x10,
    Moved = 0x20
  }
}
