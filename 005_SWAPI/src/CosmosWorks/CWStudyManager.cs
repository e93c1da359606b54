/*
 * Wraps a Simulation study manager: the count and index lookups go to the interop object, and a
 * null study at an index yields null rather than a wrapper.
 */
using SolidWorks.Interop.cosworks;

namespace SW_API.CosmosWorks
{
    public class CWStudyManager
    {
        internal SolidWorks.Interop.cosworks.CWStudyManager _studyManager;

        public CWStudyManager(SolidWorks.Interop.cosworks.CWStudyManager studyManager)
        {
            _studyManager = studyManager;
        }


        public int StudyCount
        {
            get => _studyManager.StudyCount;
        }

        public CWStudy GetStudy(int index)
        {
            var study = _studyManager.GetStudy(index);
            if (study == null) return null;
            else return new CWStudy(study);
        }
    }
}
