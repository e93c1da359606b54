// Stands in for the CAD host's Simulation add-in (SolidWorks.Interop.cosworks). The add-in is not loaded unless
// a caller adds one to SldWorks.AddIns.
using System;
using System.Collections.Generic;

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.cosworks
{
    public partial class CosmosWorks
    {
        public dynamic ActiveDoc { get; set; }
    }
    public partial class CwAddincallback
    {
        public dynamic CosmosWorks { get; set; }
    }
    public partial class CWModelDoc
    {
        public dynamic StudyManager { get; set; }
    }
    public partial class CWStudy
    {
        public int ExportSimulationStudy(string locationPath, string fileName, int format, int nodeOffset, int elementOffset, int option, int unit) => default;
        public dynamic Mesh { get; set; }
        public string Name { get; set; }
    }
    public partial class CWStudyManager
    {
        public dynamic GetStudy(int index) => default;
        public int StudyCount { get; set; }
    }
}
