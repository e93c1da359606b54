/*
 * Builds MathTransform, MathPoint and MathVector wrappers from the SolidWorks MathUtility COM
 * object, and passes the owning SldWorks instance into each transform. The public creators wrap
 * COM failures in SWAPIException, while the internal helpers turn sketch points and Vector3 values
 * into raw MathPoint objects and throw when the COM call returns null. ToGlobalPoint chains these
 * helpers: it builds a point from a sketch point and maps it through its sketch's inverse
 * model-to-sketch transform. GetLinePlaneIntersection is plain vector arithmetic and makes no COM
 * call.
 */
using SystemEx;

namespace SW_API
{
    public class MathUtility : SWSelectableObject
    {
        private SldWorks _instance;

        internal SolidWorks.Interop.sldworks.MathUtility _mathUtility
        {
            get { return ComObject as SolidWorks.Interop.sldworks.MathUtility; }
        }

        internal MathUtility(SolidWorks.Interop.sldworks.MathUtility mathUtility, SldWorks instance)
            : base(mathUtility, SWComObject.ReleaseMode.RM_RELEASE)
        {
            this._instance = instance;
        }

        /// <summary>
        /// The array goes to SW_CreateTransform unchanged, so it must follow the same 16-value
        /// layout that the MathTransform getters read.
        /// </summary>
        public MathTransform CreateTransform(double[] transform)
        {
            try
            {
                return new MathTransform(_mathUtility.SW_CreateTransform(transform), _instance);
            }
            catch (System.Exception e)
            {

                throw new SWAPIException("createTransform failed!", e);
            }
        }

        /// <summary>
        /// The point and axis are first turned into COM point and vector objects, while the angle
        /// goes straight to CreateTransformRotateAxis.
        /// </summary>
        public MathTransform CreateTransformRotateAxis(SystemEx.Vector3 point, SystemEx.Vector3 axis, double angle)
        {
            var o1 = _mathUtility.CreatePoint(point.ToArr3());
            var o2 = _mathUtility.CreateVector(axis.ToArr3());
            var mathTransform = _mathUtility.CreateTransformRotateAxis(o1, o2, angle);

            return new MathTransform(mathTransform, _instance);
        }

        /// <summary>
        /// Each null argument falls back to its unit axis or to the origin, so a call with no
        /// arguments packs the three unit axes, a zero position and scale 1. For example, passing
        /// only pos (10,0,0) puts 10,0,0 at indexes 9 to 11 and 1 at index 12.
        /// </summary>
        public MathTransform CreateTransform(
            SystemEx.Vector3 rotX = null,
            SystemEx.Vector3 rotY = null,
            SystemEx.Vector3 rotZ = null,
            SystemEx.Vector3 pos = null,
            double scale = 1)
        {
            rotX = rotX ?? SystemEx.Vector3.UnitX;
            rotY = rotY ?? SystemEx.Vector3.UnitY;
            rotZ = rotZ ?? SystemEx.Vector3.UnitZ;
            pos = pos ?? SystemEx.Vector3.Zero;

            double[] transformArr = new double[16]{
                rotX.X,rotX.Y,rotX.Z,rotY.X,rotY.Y,rotY.Z,rotZ.X,rotZ.Y,rotZ.Z,
                pos.X,pos.Y,pos.Z,scale,0,0,0
            };
            return CreateTransform(transformArr);
        }

        public MathTransform CreateIdentityTransform()
        {
            double[] identityTransform = new double[16]{
                1,0,0,0,
                1,0,0,0,
                1,0,0,0,
                1,0,0,0
            };
            try
            {
                return new MathTransform(_mathUtility.SW_CreateTransform(identityTransform), _instance);
            }
            catch (System.Exception e)
            {

                throw new SWAPIException("createTransform failed!", e);
            }
        }

        /// <summary>
        /// Accepts an existing COM point, and the as cast gives null when the object is not a
        /// MathPoint; that null is then passed on to the MathPoint constructor.
        /// </summary>
        public MathPoint CreatePoint(object point)
        {
            try
            {
                return new MathPoint(point as SolidWorks.Interop.sldworks.MathPoint);
            }
            catch (System.Exception e)
            {
                throw new SWAPIException("CreatePoint failed!", e);
            }
        }

        public MathPoint CreatePoint(double x, double y, double z)
        {
            try
            {
                var arg = new double[] { x, y, z };
                var mathPoint = _mathUtility.SW_CreatePoint(arg);
                return new MathPoint(mathPoint);
            }
            catch (System.Exception e)
            {

                throw new SWAPIException("CreatePoint failed!", e);
            }
        }

        public MathPoint CreatePoint(double[] point)
        {
            try
            {
                var mathPoint = _mathUtility.SW_CreatePoint(point);
                return new MathPoint(mathPoint);
            }
            catch (System.Exception e)
            {

                throw new SWAPIException("CreatePoint failed!", e);
            }
        }

        /// <summary>
        /// Any exception from the double[] overload is already a SWAPIException, and it is wrapped
        /// in a second one here.
        /// </summary>
        public MathPoint CreatePoint(SystemEx.Vector3 point)
        {
            try
            {
                return CreatePoint(point.ToArray());
            }
            catch (System.Exception e)
            {

                throw new SWAPIException("CreatePoint failed!", e);
            }
        }

        public MathVector CreateVector(double[] vector)
        {
            try
            {
                return new MathVector(_mathUtility.CreateVector(vector));
            }
            catch (System.Exception e)
            {

                throw new SWAPIException("CreatePoint failed!", e);
            }
        }

        public MathVector CreateVector(double x, double y, double z)
        {
            try
            {
                var arg = new double[] { x, y, z };
                return new MathVector(_mathUtility.CreateVector(arg));
            }
            catch (System.Exception e)
            {

                throw new SWAPIException("CreatePoint failed!", e);
            }
        }

        /// <summary>
        /// Unlike the other creators, this overload adds no exception wrapping of its own and
        /// relies on the double[] overload.
        /// </summary>
        public MathVector CreateVector(SystemEx.Vector3 vector)
        {
            return CreateVector(vector.ToArray());
        }

        /// <summary>
        /// Calculates the intersection point of a line and a plane.
        /// </summary>
        /// <param name="linePoint">Defines a point on the line</param>
        /// <param name="lineDirection">Defines a vector parallel to the line</param>
        /// <param name="planePoint">Defines a point on the plane</param>
        /// <param name="planeNormal">Defines the plane normal vector</param>
        public SystemEx.Vector3 GetLinePlaneIntersection(SystemEx.Vector3 linePoint, SystemEx.Vector3 lineDirection,
            SystemEx.Vector3 planePoint, SystemEx.Vector3 planeNormal)
        {
            /*Calculate the intersection between a line and a plane in 3D*/
            var d = (linePoint - planePoint) * planeNormal;
            // Treats * between two vectors as a scalar product, as the division by n shows. Here d
            // is the signed offset of linePoint from the plane along the normal, and n is how far
            // one unit of lineDirection moves along that normal.
            var n = lineDirection * planeNormal;
            var r = d / n;
            // Stepping back r units along the direction cancels that offset. Example: linePoint
            // (0,0,5), lineDirection (0,0,1), planePoint at the origin and normal (0,0,1) give d =
            // 5, n = 1 and r = 5, so the intersection is (0,0,0).
            SystemEx.Vector3 intersect = linePoint - lineDirection * r;
            return intersect;
        }

        internal SolidWorks.Interop.sldworks.MathPoint ToMathPointSafe(SolidWorks.Interop.sldworks.SketchPoint skPoint)
        {
            object pointObject = this._mathUtility.CreatePoint(skPoint.ToDoubleArray());
            SolidWorks.Interop.sldworks.MathPoint mathPoint;
            // A null result becomes a SWAPIException here instead of an invalid cast or a later
            // null dereference.
            if (pointObject != null)
            {
                mathPoint = (SolidWorks.Interop.sldworks.MathPoint)pointObject;
            }
            else
            {
                throw new SWAPIException("Math point returned null from math utility!");
            }
            return mathPoint;
        }

        internal SystemEx.Vector3 ToGlobalPoint(SolidWorks.Interop.sldworks.SketchPoint skPoint)
        {
            var mathPoint = ToMathPointSafe(skPoint);
            // Multiplying by the inverse of the model-to-sketch transform carries the sketch
            // point's coordinates into model space, and that gives this method its global result.
            var inv = skPoint.SketchSafe().InverseModelToSketchTransformSafe();
            var point = mathPoint.MultiplyTransform(inv);
            var flatpoint = point as SolidWorks.Interop.sldworks.MathPoint;
            return flatpoint.ToVector3();
        }

        /// <summary>
        /// Works the same way as the sketch-point overload but takes a Vector3;
        /// MathTransform.MultiplyVector3 relies on it.
        /// </summary>
        internal SolidWorks.Interop.sldworks.MathPoint ToMathPointSafe(SystemEx.Vector3 point)
        {
            object pointObject = this._mathUtility.CreatePoint(point.ToArr3());
            SolidWorks.Interop.sldworks.MathPoint mathPoint;
            if (pointObject != null)
            {
                mathPoint = (SolidWorks.Interop.sldworks.MathPoint)pointObject;
            }
            else
            {
                throw new SWAPIException("Math point returned null from ToMathPointSafe!");
            }
            return mathPoint;
        }
    }
}
