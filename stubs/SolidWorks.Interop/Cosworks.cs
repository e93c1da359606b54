// Stands in for the CAD host's Simulation add-in (SolidWorks.Interop.cosworks): it keeps the studies of each
// document, and a study's export writes a small text file saying what was exported. The add-in is not loaded
// unless a caller adds one to SldWorks.AddIns (AddIns["Simulation"] = new CwAddincallback(app)).
using System;
using System.Collections.Generic;
using System.IO;
using SolidWorks.Interop.sldworks;

namespace SolidWorks.Interop.cosworks
{
    /// <summary>The object the host hands out for the Simulation add-in.</summary>
    public partial class CwAddincallback
    {
        public CwAddincallback(SldWorks app) { CosmosWorks = new CosmosWorks(app); }
        public dynamic CosmosWorks { get; }
    }

    /// <summary>The Simulation application: a simulation document for each document of the host.</summary>
    public partial class CosmosWorks
    {
        readonly SldWorks _app;
        readonly Dictionary<ModelDoc2, CWModelDoc> _documents = new Dictionary<ModelDoc2, CWModelDoc>();

        public CosmosWorks(SldWorks app) { _app = app; }

        /// <summary>The simulation document of the host's active document.</summary>
        public dynamic ActiveDoc => _app.ActiveDoc == null ? null : GetDocument(_app.ActiveDoc);

        public CWModelDoc GetDocument(ModelDoc2 doc) => _documents.TryGetValue(doc, out var d) ? d : _documents[doc] = new CWModelDoc();
    }

    public partial class CWModelDoc
    {
        public dynamic StudyManager { get; } = new CWStudyManager();
    }

    /// <summary>The studies of a document, in the order they were made.</summary>
    public partial class CWStudyManager
    {
        public List<CWStudy> Studies { get; } = new List<CWStudy>();
        public int StudyCount => Studies.Count;
        public dynamic GetStudy(int index) => index >= 0 && index < Studies.Count ? Studies[index] : null;
    }

    public partial class CWStudy
    {
        public string Name { get; set; }

        /// <summary>Writes the file named in the folder given, saying what was exported; 0 when done.</summary>
        public int ExportSimulationStudy(string locationPath, string fileName, int format, int nodeOffset, int elementOffset, int option, int unit)
        {
            try
            {
                File.WriteAllText(Path.Combine(locationPath, fileName), $"Exported study {Name} (format {format}, unit {unit}){Environment.NewLine}");
                return 0;
            }
            catch (IOException)
            {
                return 1;
            }
        }
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.cosworks
{
    public partial class CWStudy
    {
        public dynamic Mesh { get; set; }
    }
}
