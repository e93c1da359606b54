// Stands in for the CAD host's model views and their events (SolidWorks.Interop.sldworks).
namespace SolidWorks.Interop.sldworks
{
    public delegate int DModelViewEvents_ViewChangeNotifyEventHandler(object View);
    public delegate int DModelViewEvents_DestroyNotify2EventHandler(int DestroyType);
    public delegate int DModelViewEvents_RepaintNotifyEventHandler(int paintType);
    public delegate int DModelViewEvents_BufferSwapNotifyEventHandler();
    public delegate int DModelViewEvents_RenderLayer0NotifyEventHandler();

    /// <summary>The events of a model view.</summary>
    public interface DModelViewEvents_Event
    {
        event DModelViewEvents_ViewChangeNotifyEventHandler ViewChangeNotify;
        event DModelViewEvents_DestroyNotify2EventHandler DestroyNotify2;
        event DModelViewEvents_RepaintNotifyEventHandler RepaintNotify;
        event DModelViewEvents_BufferSwapNotifyEventHandler BufferSwapNotify;
        event DModelViewEvents_RenderLayer0NotifyEventHandler RenderLayer0Notify;
    }

    public partial class ModelView : DModelViewEvents_Event
    {
        public event DModelViewEvents_ViewChangeNotifyEventHandler ViewChangeNotify;
        public event DModelViewEvents_DestroyNotify2EventHandler DestroyNotify2;
        public event DModelViewEvents_RepaintNotifyEventHandler RepaintNotify;
        public event DModelViewEvents_BufferSwapNotifyEventHandler BufferSwapNotify;
        public event DModelViewEvents_RenderLayer0NotifyEventHandler RenderLayer0Notify;

        /// <summary>Tells the view's listeners it goes away (0: the view is destroyed).</summary>
        internal void RaiseDestroy() => DestroyNotify2?.Invoke(0);
    }
}
