/*
 * Holds one gathered work item: a model's type, path and configuration, plus the drawings attached
 * to it for export.
 */
using System.Collections.Generic;
using SW_API;

namespace dordeza.AdvancedExport
{
    public class AdvancedExporterData
    {
        public DocumentTypes DocumentType { get; set; }
        public string FilePath { get; set; }
        public string Configuration { get; set; }

        public List<string> ReferencedDrawings { get; set; } = new List<string>();
    }
}
