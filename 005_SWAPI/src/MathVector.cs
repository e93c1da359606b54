/*
 * Wraps a SolidWorks MathVector COM object and converts it to a SystemEx Vector3. Its _mathVector
 * setter disposes the current wrapper before it stores a different object.
 */
namespace SW_API
{
    public class MathVector : SWSelectableObject
    {
        internal SolidWorks.Interop.sldworks.MathVector _mathVector
        {
            get { return ComObject as SolidWorks.Interop.sldworks.MathVector; }
            set
            {
                // Assigning the object already held skips Dispose, so setting the same reference
                // again does not release it.
                if (this.ComObject != value)
                {
                    Dispose();
                    ComObject = value;
                }
            }
        }

        internal MathVector(SolidWorks.Interop.sldworks.MathVector mathVector)
            : base(mathVector, SWComObject.ReleaseMode.RM_RELEASE)
        {
            this._mathVector = mathVector;
        }

        public SystemEx.Vector3 ToVector3()
        {
            return _mathVector.ToVector3();
        }

        public object GetInternal()
        {
            return _mathVector;
        }
    }
}
