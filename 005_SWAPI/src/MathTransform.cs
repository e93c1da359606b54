/*
 * Wraps a SolidWorks MathTransform COM object so callers can invert, compose and apply transforms
 * and read its axes and position as Vector3 values. Each operation that yields a new transform
 * wraps the new COM object in another MathTransform that shares the same SldWorks instance, so
 * MultiplyVector3 on the result can still reach its MathUtility. The axis and position getters
 * read fixed slots of the 16-value ArrayData: nine rotation values, then three translation values,
 * then scale.
 */
namespace SW_API
{
    public class MathTransform : SWSelectableObject
    {
        internal SldWorks _sldWorks;

        internal SolidWorks.Interop.sldworks.MathTransform _mathTransform
        {
            get { return ComObject as SolidWorks.Interop.sldworks.MathTransform; }
        }

        internal MathTransform(SolidWorks.Interop.sldworks.MathTransform mathTransform, SldWorks instance)
            : base(mathTransform, SWComObject.ReleaseMode.RM_RELEASE)
        {
            this._sldWorks = instance;
        }

        /// <summary>
        /// Returns a new wrapper around the inverted COM transform and leaves this transform
        /// unchanged.
        /// </summary>
        public MathTransform Inverse()
        {
            return new MathTransform(_mathTransform.Inverse(), _sldWorks);
        }

        public MathTransform Multiply(MathTransform trnf)
        {
            dynamic obj = _mathTransform.Multiply(trnf._mathTransform);
            return new MathTransform((SolidWorks.Interop.sldworks.MathTransform)obj, _sldWorks);
        }

        /// <summary>
        /// The input goes through ToMathPointSafe, so it is treated as a point and the translation
        /// is applied as well as the rotation.
        /// </summary>
        public SystemEx.Vector3 MultiplyVector3(SystemEx.Vector3 vec3)
        {
            var mathPoint = _sldWorks.MathUtility.ToMathPointSafe(vec3);
            SolidWorks.Interop.sldworks.MathPoint point = mathPoint.MultiplyTransform(_mathTransform);
            return point.ToVector3();
        }

        public SystemEx.Vector3 GetXAxis()
        {
            return new SystemEx.Vector3(ArrayData[0], ArrayData[1], ArrayData[2]);
        }

        public SystemEx.Vector3 GetYAxis()
        {
            return new SystemEx.Vector3(ArrayData[3], ArrayData[4], ArrayData[5]);
        }

        public SystemEx.Vector3 GetZAxis()
        {
            return new SystemEx.Vector3(ArrayData[6], ArrayData[7], ArrayData[8]);
        }

        public SystemEx.Vector3 GetPositon()
        {
            return new SystemEx.Vector3(ArrayData[9], ArrayData[10], ArrayData[11]);
        }

        public object GetInternal()
        {
            return _mathTransform;
        }

        /// <summary>
        /// Prints four lines: each of the first three holds a rotation row followed by
        /// ArrayData[12], [13] or [14], and the last holds the position followed by ArrayData[15].
        /// </summary>
        public override string ToString()
        {
            double[] obj = _mathTransform.ArrayData;
            string str = $"{obj[0]},{obj[1]},{obj[2]},{obj[12]}\r\n" +
                $"{obj[3]},{obj[4]},{obj[5]},{obj[13]}\r\n" +
                $"{obj[6]},{obj[7]},{obj[8]},{obj[14]}\r\n" +
                $"{obj[9]},{obj[10]},{obj[11]},{obj[15]}\r\n";
            return str;
        }

        /// <summary>
        /// Reads the whole array from the COM object on every access, so each axis getter makes its
        /// own call.
        /// </summary>
        public double[] ArrayData
        {
            get
            {
                double[] data = (double[])_mathTransform.ArrayData;
                return data;
            }
        }
    }
}
