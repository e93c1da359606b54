/*
 * Entry wrapper for the Simulation add-in object; ActiveDoc returns a new CWModelDoc on each read,
 * or null when no document is active.
 */
using SolidWorks.Interop.cosworks;

namespace SW_API.CosmosWorks
{
    public class CosWorks
    {
        internal SolidWorks.Interop.cosworks.CosmosWorks _cosWorks;

        public CosWorks(object cosWorks)
        {
            // The explicit cast throws InvalidCastException if the object does not implement the
            // Simulation interface.
            _cosWorks = (SolidWorks.Interop.cosworks.CosmosWorks)cosWorks;
        }

        public CosWorks(SolidWorks.Interop.cosworks.CosmosWorks cosWorks)
        {
            _cosWorks = cosWorks;
        }

        public CWModelDoc ActiveDoc
        {
            get
            {
                if (_cosWorks.ActiveDoc == null)
                    return null;
                else return new CWModelDoc(_cosWorks.ActiveDoc);
            }
        }

    }

}
