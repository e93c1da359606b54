/*
 * Wraps the SolidWorks modeler to create temporary bodies and to measure the deviation between two
 * edges. Each body is returned as a BodyTemporary tied to the same SldWorks instance.
 */
using SystemEx;

namespace SW_API
{
    public class Modeler
    {
        internal SolidWorks.Interop.sldworks.Modeler _modeler;
        internal SldWorks _sldWorks;
        internal Modeler(SolidWorks.Interop.sldworks.Modeler modeler,SldWorks instance)
        {
            _modeler = modeler;
            _sldWorks = instance;
        }
        /// <summary>
        /// Passes arrayData through unchanged; a null body from the modeler is returned as null
        /// rather than wrapped.
        /// </summary>
        public BodyTemporary CreateBodyFromBox3(double[] arrayData)
        {
            SolidWorks.Interop.sldworks.Body2 body = _modeler.CreateBodyFromBox3(arrayData);
            if(body == null) { return null; }
            return new BodyTemporary(body, _sldWorks);
        }
        public BodyTemporary Restore(System.Runtime.InteropServices.ComTypes.IStream stream)
        {
            dynamic body = _modeler.Restore(stream);
            return new BodyTemporary(body, _sldWorks);
        }
        /// <summary>
        /// Builds a spherical surface from the three vectors and radius, then trims it into a sheet
        /// body using a one-element trim list and a tolerance of 0.00001; a null body gives null.
        /// </summary>
        public BodyTemporary CreateSphericalBody(SystemEx.Vector3 center, SystemEx.Vector3 axis, SystemEx.Vector3 refDir, double radius)
        {
            SolidWorks.Interop.sldworks.Surface swSurface = _modeler.CreateSphericalSurface2(center.ToArr3(), axis.ToArr3(), refDir.ToArr3(), radius) as SolidWorks.Interop.sldworks.Surface;
            object trimSheetList = new object[1];
            SolidWorks.Interop.sldworks.Body2 body = swSurface.CreateTrimmedSheet5(trimSheetList, true, 0.00001) as SolidWorks.Interop.sldworks.Body2;
            if (body == null) { return null; }
            return new BodyTemporary(body, _sldWorks);
        }
        /// <summary>
        /// Passes the interop edges held by the two Edge wrappers.
        /// </summary>
        public double FindTwoEdgeMaxDeviation(Edge e1, Edge e2)
        {
            return(_modeler.FindTwoEdgeMaxDeviation(e1._edge, e2._edge));
        }
    }
}
