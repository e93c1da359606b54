
/*
 * Creates interactive manipulators for a SolidWorks view and wraps each one in the local class
 * matching its type. CreateManipulator asks the interop manager for a generic manipulator and
 * fetches its specific interface with GetSpecificManipulator. It then wraps that interface
 * together with the same handler. The three typed helpers call CreateManipulator and cast the
 * result.
 */
namespace SW_API
{
    public class ModelViewManager : SWComObject
    {
        /// <summary>
        /// Resolved from the base ComObject on each access.
        /// </summary>
        internal SolidWorks.Interop.sldworks.ModelViewManager _modelViewManager => ComObject as SolidWorks.Interop.sldworks.ModelViewManager;

        internal ModelViewManager (SolidWorks.Interop.sldworks.ModelViewManager modelViewManager) : base (modelViewManager, ReleaseMode.RM_RELEASE)
        {}

        public enum ManipulatorType
        {
            TriadManipulator = (int)SolidWorks.Interop.swconst.swManipulatorType_e.swTriadManipulator,
            DragArrowManipulator = (int)SolidWorks.Interop.swconst.swManipulatorType_e.swDragArrowManipulator,
            PlaneManipulator = (int)SolidWorks.Interop.swconst.swManipulatorType_e.swPlaneManipulator
        }
        /// <summary>
        /// Returns null if creation failed; the as-cast also gives null if the result is of another
        /// class. The two helpers below follow the same rule.
        /// </summary>
        public TriadManipulator CreateTriadManipulator (ManipulatorHandler handler)
        {
            return CreateManipulator(ManipulatorType.TriadManipulator, handler) as TriadManipulator;
        }
        public DragArrowManipulator CreateDragArrowManipulator (ManipulatorHandler handler)
        {
            return CreateManipulator(ManipulatorType.DragArrowManipulator, handler) as DragArrowManipulator;
        }
        public PlaneManipulator CreatePlaneManipulator(ManipulatorHandler handler)
        {
            return CreateManipulator(ManipulatorType.PlaneManipulator, handler) as PlaneManipulator;
        }

        public Manipulator CreateManipulator (ManipulatorType type, ManipulatorHandler handler)
        {
            // The handler goes both to the COM call and to the wrapper, so the view and the
            // wrapper hold the same handler object.
            SolidWorks.Interop.sldworks.Manipulator manip = _modelViewManager.CreateManipulator((int)type, handler);
            // A failed creation returns null before GetSpecificManipulator is called.
            if (manip == null)
            {
                return null;
            }
            // A type value outside the three members, such as an arbitrary int cast to the enum,
            // falls through to the final null.
            if(type == ManipulatorType.TriadManipulator)
            {
                return new TriadManipulator(manip.GetSpecificManipulator() as SolidWorks.Interop.sldworks.TriadManipulator, handler);
            }
            else if(type == ManipulatorType.DragArrowManipulator)
            {
                return new DragArrowManipulator(manip.GetSpecificManipulator() as SolidWorks.Interop.sldworks.DragArrowManipulator, handler);
            }
            else if(type == ManipulatorType.PlaneManipulator)
            {
                return new PlaneManipulator(manip.GetSpecificManipulator() as SolidWorks.Interop.sldworks.PlaneManipulator, handler);
            }
            return null;
        }
    }
}
