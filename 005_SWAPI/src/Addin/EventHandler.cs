namespace SW_API.Addin
{
    using System.Collections;

    using SolidWorks.Interop.sldworks;

    /// <summary>
    /// Holds data required for event handlers.
    /// </summary>
    public class EventHandler
    {
        /// <summary>
        /// Document
        /// </summary>
        protected ModelDocument document;

        /// <summary>
        /// Addin
        /// </summary>
        protected AddIn userAddin;

        /// <summary>
        /// Untyped map from view object to handler. It is allocated in the constructor, so it is
        /// never null.
        /// </summary>
        protected Hashtable openModelViews; /* Mapping of object (modelView) to ModelView event handlers */

        /// <summary>
        /// Initializes a new instance of <see cref="EventHandler"/> class.
        /// </summary>
        /// <param name="modDoc"><see cref="ModelDocument"/> to which the handlers
        /// will be attached.</param>
        /// <param name="addin"><see cref="AddIn"/> object.</param>
        public EventHandler(ModelDocument modDoc, AddIn addin)
        {
            this.document = modDoc;
            this.userAddin = addin;
            this.openModelViews = new Hashtable();
        }


        /// <summary>
        /// The base methods do nothing and report success. Derived classes override them to
        /// register and unregister document events.
        /// </summary>
        public virtual bool AttachEventHandlers()
        {
            return true;
        }

        public virtual bool DetachEventHandlers()
        {
            return true;
        }
    }
}
