namespace SW_API
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Associates a COM class identifier with a <see cref="ComObject"/> helper class
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ClsidAttribute : System.Attribute
    {
        /// <summary>
        /// clsid
        /// </summary>
        private readonly string m_sClsid;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClsidAttribute"/> class
        /// </summary>
        public ClsidAttribute(string sClsid)
        {
            m_sClsid = sClsid;
        }

        /// <summary>
        /// Returns the associated CLSID 
        /// </summary>
        public string Clsid
        {
            get { return m_sClsid; }
        }
    }

    /// <summary>
    /// ComException is thrown by helper classes when an exception is encountered while doing
    /// a CoXXX or interface call
    /// </summary>
    public class ComException : ApplicationException
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public ComException()
        {}
        
        /// <summary>
        /// custom constructor
        /// </summary>
        /// <param name="sMessage">message to be displayed with exception</param>
        public ComException(string sMessage) : base(sMessage)
        {}
        
        /// <summary>
        /// Custom constructor for inner exceptions
        /// </summary>
        /// <param name="sMessage">custom message</param>
        /// <param name="inner">inner exception</param>
        public ComException(string sMessage, Exception inner) : base(sMessage, inner)
        {}
    }

    /// <summary>
    /// An helper class for COM Object creation.
    /// This class takes the COM object GUID in parameter and internally call CoCreateInstance.
    /// </summary>
    public class ComObject : IDisposable
    {
        /// <summary>
        /// Default constructor
        /// Creates a COM object using CoCreateInstance with the clsid found in ClsidAttribute tag.
        /// </summary>
        public ComObject()
        {
            // ClsidAttributeTag Searching
            object [] attribs = GetType().GetCustomAttributes(typeof(ClsidAttribute), true);
            // Exactly one ClsidAttribute must be found across the inheritance chain.
            if (attribs.Length == 0)
            {
                throw new ComException("No ClsidAttribute found in the inheritance chain of ComObject");
            }
            if (attribs.Length > 1)
            {
                throw new ComException("Only one ClsidAttribute is allowed");
            }

            var clsidAttribute = (ClsidAttribute) attribs[0];
            // Throws FormatException if the attribute string is not a valid GUID.
            Guid clsid = new(clsidAttribute.Clsid);
            // A failed creation does not throw; check Loaded or HResult afterwards.
            m_hResult = Ole32Methods.CoCreateInstance(ref clsid, null, CLSCTX_INPROC_SERVER, ref IID_IUnknown, out m_object);
        }

        /// <summary>
        /// Contains the created COM object
        /// </summary>
        public object Unknown
        {
            get { return m_object; }
        }

        /// <summary>
        /// Returns the result code of the last operation code.
        /// </summary>
        public uint HResult
        {
            get {return m_hResult;}
        }

        /// <summary>
        /// Returns the loaded state of an helper object.
        /// </summary>
        /// <value>true if a COM object is created successfully</value>
        public bool Loaded
        {
            // Only a zero HRESULT counts as loaded; other success codes read as not loaded.
            get { return m_hResult == 0;}
        }

        /// <summary>
        /// Releases the COM object created.
        /// </summary>
        public virtual void Dispose()
        {
            // Clearing the field makes repeated Dispose calls harmless.
            if (m_object != null)
            {
                Marshal.ReleaseComObject(m_object);
                m_object = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Contains the created COM object
        /// </summary>
        private object m_object;
        
        /// <summary>
        /// Contains the HResult after an operation on COM object
        /// </summary>
        private uint m_hResult = 0xffffffff;


        /// <summary>
        /// The interface requested from CoCreateInstance.
        /// </summary>
        private static Guid IID_IUnknown = new("00000000-0000-0000-C000-000000000046");

        /// <summary>
        /// Creates the object in-process only.
        /// </summary>
        const uint CLSCTX_INPROC_SERVER = 0x1;
    }
}
