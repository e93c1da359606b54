/*
 * Typed subclass of SWComObject that casts the untyped wrapped COM object to T.
 */
using SolidWorks.Interop.sldworks;

namespace SW_API
{
    public class SWComObject<T> : SWComObject
    {
        protected T SWObject { get { return (T)ComObject; } set { ComObject = value; } }

        public SWComObject(T comObject) : base(comObject) { }
    }
}
