/*
 * Tracks one model view of a document and listens for its destroy notification. The parent
 * EvtHandler creates and attaches it while connecting views, and detaching unregisters the
 * notification and removes this handler from the parent's view map.
 */
namespace SW_API.Addin
{
    using SWConst = SolidWorks.Interop.swconst;

    public class DocViewHandler
    {
        private AddIn _addin;
        private ModelView _modelView;
        private EvtHandler _parent;

        /// <summary>
        /// Token returned by the register call; it is the only way to unregister the same handler
        /// later.
        /// </summary>
        private object DestroyNotify2EventHandler;

        public DocViewHandler(AddIn addin, ModelView mv, EvtHandler doc)
        {
            this._addin = addin;
            this._modelView = mv;
            this._parent = doc;
        }

        public virtual bool AttachEventHandlers()
        {
            this.DestroyNotify2EventHandler = this._modelView.registerDestroyNotify2EventHandler(this.OnDestroy);

            return true;
        }

        public virtual bool DetachEventHandlers()
        {
            this._modelView.unregisterDestroyNotify2EventHandler(this.DestroyNotify2EventHandler);
            // When DisconnectModelViews drives this call, the parent removes the key again
            // afterwards, which is harmless because Dictionary.Remove returns false for a missing
            // key.
            this._parent.DetachModelViewEventHandler(this._modelView);

            return true;
        }

        public virtual int OnDestroy(int destroyType)
        {
            if (destroyType != (int)SWConst.swDestroyNotifyType_e.swDestroyNotifyDestroy)
            {
                return (int)HResults.S_OK;
            }

            return (int)HResults.S_OK;
        }
    }
}
