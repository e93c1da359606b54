/*
 * Wraps one Simulation study, passing the name and export calls straight through to the interop
 * object.
 */
using SolidWorks.Interop.cosworks;

namespace SW_API.CosmosWorks
{
    public class CWStudy
    {
        internal SolidWorks.Interop.cosworks.CWStudy _study;

        public CWStudy(SolidWorks.Interop.cosworks.CWStudy study)
        {
            _study = study;
        }

        public string Name
        {
            get => _study.Name;
        }

        public bool MeshValid
        {
            get
            {
                // False when the study has no mesh or a mesh with zero elements; true otherwise.
                var mesh = _study.Mesh;
                if (mesh == null) return false;
                if (mesh.ElementCount == 0) return false;
                return true;
            }
        }

        public int ExportSimulationStudy(string locationPath, string fileName, int format, int nodeOffset, int elementOffset, int option, int unit)
        {
            // All arguments pass through unchanged, and the int status code comes from the interop
            // call.
            return _study.ExportSimulationStudy(locationPath, fileName, format, nodeOffset, elementOffset, option, unit);
        }
    }



}
