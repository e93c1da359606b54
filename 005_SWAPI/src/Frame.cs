/*
 * Wraps a SolidWorks frame COM object so callers can add icon entries to popup menus, forwarding
 * each call unchanged to the underlying interop frame.
 */
namespace SW_API
{
    /// <summary>
    /// Public API class Frame. <see cref="SolidWorks.Interop.sldworks.Frame"/> 
    /// </summary>
    public class Frame : SWComObject
    {
        /// <summary>
        /// Re-cast on every access; yields null if the stored object is not a frame.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Frame _frame => ComObject as SolidWorks.Interop.sldworks.Frame;

        internal Frame(SolidWorks.Interop.sldworks.Frame frame) : base(frame)
        {
        }

        public bool AddMenuPopupIcon3(int docType, int selectType, string hintString, int identifier, string callbackFunction, string callbackUpdateFunction, string customNames, object imageList)
        {
            return _frame.AddMenuPopupIcon3(docType,selectType,hintString,identifier,callbackFunction,callbackUpdateFunction,customNames,imageList);
        }
    }
}
