/*
 * Command-line options for copying files between a source and a destination directory in either
 * direction, with date filters, excluded names, and a choice of which vault steps to run.
 */
using CommandLine;
using System;
using System.Linq;

namespace PDM_API.Options
{
    public class MigrateFilesOptions : PdmOptions
    {
        /// <summary>
        /// Bit flags: each value is one step and they combine with |, so 3 means AddOrUpdate plus
        /// CheckInNonSolidworks.
        /// </summary>
        [Flags]
        public enum Operation
        {
            AddOrUpdate = 0x1,
            CheckInNonSolidworks = 0x2,
            UpdateReferencesAndCheckInSolidworks = 0x4,
            UpdateNewerOnly = 0x8,
        }

        public enum CopyDirection
        {
            ToPdm,
            FromPdm,
        }

        [Option(HelpText = "PDM source directory", Required = true)]
        public string SourceDir { get; set; }

        [Option(HelpText = "PDM dest directory", Required = true)]
        public string OutputDir { get; set; }

        [Option(HelpText = "PDM dest directory", Required = false)]
        public string OutputRelativeDir { get; set; }

        [Option(HelpText = "Pdm copy direction", Required = true)]
        public CopyDirection Direction { get; set; }

        [Option(HelpText = "Assembly name from which to export BOM", Required = false)]
        public string BomExportAssembly { get; set; }

        [Option(HelpText = "Secondary output for BOM XML. Is not automaticly added to PDM.")]
        public string BomExportSecondaryOutput { get; set; }

        [Option(HelpText = "Library directory source that is handled specially", Required = false)]
        public string LibraryDir { get; set; }

        [Option(HelpText = "Library directory on PDM. All files modified will be checkout and created new version.", Required = false)]
        public string LibraryDirOnPdm { get; set; }

        /// <summary>
        /// Nullable, so leaving the option out leaves the date unset.
        /// </summary>
        [Option(HelpText = "From date filter", Required = false)]
        public DateTime? FromDate { get; set; }

        [Option(HelpText = "To date filter", Required = false)]
        public DateTime? ToDate { get; set; }

        [Option(HelpText = "Check in comment. If not specified auto generated", Required = false)]
        public string CheckInComment { get; set; }

        /// <summary>
        /// Kept as an int so the command line takes a number; the default ORs all four flags,
        /// 1|2|4|8 = 15.
        /// </summary>
        [Option(HelpText = "PDM operations to execute", Required=false)]
        public int OperationFlags { get; set; } = (int)(Operation.AddOrUpdate | Operation.CheckInNonSolidworks | Operation.UpdateReferencesAndCheckInSolidworks | Operation.UpdateNewerOnly);

        /// <summary>
        /// Default is 100 files per batch.
        /// </summary>
        [Option(HelpText = "Number of files for batch operation", Required = false)]
        public int BatchSize { get; set; } = 100;

        /// <summary>
        /// One string with names joined by |, e.g. bin|obj; the two options below use the same
        /// form.
        /// </summary>
        [Option(HelpText = "Excluded directory names separated by | character", Required = false)]
        public string ExcludedDirectories { get; set; }

        [Option(HelpText = "Excluded file names separated by | character", Required = false)]
        public string ExcludedFiles { get; set; }

        [Option(HelpText = "Excluded file extensions separated by | character", Required = false)]
        public string ExcludedFileExtensions { get; set; }

    }
}
