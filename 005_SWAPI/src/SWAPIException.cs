using System;
using System.Runtime.Serialization;

namespace SW_API
{
    /// <summary>
    /// Encapsulates an exception that occurs in the SolidWorks API library.
    /// </summary>
    [Serializable]
    public class SWAPIException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SWAPIException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public SWAPIException(string message, Exception inner) :
            base(message, inner)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SWAPIException"/> class.
        /// This constructor is needed for serialization.
        /// </summary>
        /// <param name="info">The information needed to serialize or deserialize an object.</param>
        /// <param name="context">A <see cref="T:System.Runtime.Serialization.StreamingContext"/> structure that contains the source and destination of the serialized stream associated with the object.</param>
        protected SWAPIException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SWAPIException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SWAPIException(string message) :
            base(message)
        { }

        /// <summary>
        /// Retrieves the underlying exception messages.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public override string Message
        {
            get
            {
                // The base message is always followed by a newline, so with no inner exception the
                // result is that message plus one line break.
                string str = base.Message + System.Environment.NewLine;
                Exception ex = InnerException;
                // Walks the whole inner chain, one level per step, until it runs out.
                while (ex != null)
                {
                    // GetBaseException returns the innermost exception of the chain starting at
                    // ex, so each step appends that innermost message rather than ex's own.
                    str += ex.GetBaseException().Message + System.Environment.NewLine;
                    ex = ex.InnerException;
                }
                return str;
            }
        }
    }
}
