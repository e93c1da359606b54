/*
 * Wraps a reference plane feature and exposes its four corner points and its normal, each cached
 * after it is first computed. The normal comes from a plane through three of the corner points.
 * The static vectors are the Y, Z and X axes, named for the top, front and right planes.
 */
using SolidWorks.Interop.sldworks;
using SystemEx;

namespace SW_API
{
    public class RefPlane : Feature
    {
        #region enums

        public enum SystemPlaneType
        {
            User = -1,
            Top = 0,
            Front = 1,
            Right = 2
        }

        #endregion enums

        #region classMemebers

        public static Vector3 TopPlaneNormal = new Vector3(0d, 1d, 0d);

        public static Vector3 FrontPlaneNormal = new Vector3(0d, 0d, 1d);

        public static Vector3 RightPlaneNormal = new Vector3(1d, 0d, 0d);

        #endregion classMemebers

        internal SolidWorks.Interop.sldworks.RefPlane _refPlane;
        private MathPoint[] _cornerPoints;
        /// <summary>
        /// Starts as the zero vector, which Normal treats as not yet computed.
        /// </summary>
        private Vector3 _normalVector = new Vector3(0d, 0d, 0d);

        #region constructor

        internal RefPlane(SolidWorks.Interop.sldworks.RefPlane refPlane, SldWorks swInstance)
            : base(refPlane as SolidWorks.Interop.sldworks.Feature, swInstance, SWComObject.ReleaseMode.RM_RELEASE)
        {
            _refPlane = refPlane;
            // Both caches are filled here, so later reads return the stored values without
            // querying the COM plane again.
            _cornerPoints = CornerPoints;
            _normalVector = Normal;
        }

        #endregion constructor

        /// <summary>
        /// Gets the corner points.
        /// </summary>
        /// <value>
        /// The corner points.
        /// </value>
        public MathPoint[] CornerPoints
        {
            get
            {
                if (_cornerPoints != null)
                    return _cornerPoints;

                // Takes elements 0 to 3 of the returned array and wraps each in a MathPoint; later
                // calls reuse the cached array.
                object[] objs = _refPlane.CornerPoints as object[];
                _cornerPoints = new MathPoint[4];
                _cornerPoints[0] = new MathPoint(objs[0] as SolidWorks.Interop.sldworks.MathPoint);
                _cornerPoints[1] = new MathPoint(objs[1] as SolidWorks.Interop.sldworks.MathPoint);
                _cornerPoints[2] = new MathPoint(objs[2] as SolidWorks.Interop.sldworks.MathPoint);
                _cornerPoints[3] = new MathPoint(objs[3] as SolidWorks.Interop.sldworks.MathPoint);

                return _cornerPoints;
            }
        }

        /// <summary>
        /// Gets the normal.
        /// </summary>
        /// <value>
        /// The normal.
        /// </value>
        public Vector3 Normal
        {
            get
            {
                // A normal that comes out as zero is never cached, so it is recomputed on every
                // read.
                if (_normalVector != Vector3.Zero)
                    return _normalVector;

                // The points are passed in the order 2, 1, 0, and this order sets which way the
                // normal faces.
                Plane plane = Plane.Through(CornerPoints[2].Point, CornerPoints[1].Point, CornerPoints[0].Point);
                _normalVector = plane.Normal;

                return _normalVector;
            }
        }
    }
}
