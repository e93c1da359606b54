using System;

namespace SW_API
{
    public partial class ModelView
    {
        /// <summary>
        /// The returned handler is the token that unregisterDestroyNotify2EventHandler takes back.
        /// </summary>
        public object registerDestroyNotify2EventHandler(Func<int, int> handler)
        {
            var eventHandler = new SolidWorks.Interop.sldworks.DModelViewEvents_DestroyNotify2EventHandler(handler);
            _view.DestroyNotify2 += eventHandler;
            return eventHandler;
        }
    }
}
