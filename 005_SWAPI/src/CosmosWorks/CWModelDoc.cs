/*
 * Wraps a Simulation model document; each read of StudyManager queries the interop object and
 * returns a new wrapper, or null when there is none.
 */
namespace SW_API.CosmosWorks
{
    public class CWModelDoc
    {
        internal SolidWorks.Interop.cosworks.CWModelDoc _cwModelDoc;

        public CWModelDoc(SolidWorks.Interop.cosworks.CWModelDoc cwModelDoc)
        {
            _cwModelDoc = cwModelDoc;
        }

        public CWStudyManager StudyManager
        {
            get
            {
                if (_cwModelDoc.StudyManager == null)
                    return null;
                else return new CWStudyManager(_cwModelDoc.StudyManager);
            }
        }
    }
}
