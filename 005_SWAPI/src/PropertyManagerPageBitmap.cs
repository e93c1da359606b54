/*
 * Wraps a SolidWorks PropertyManagerPage bitmap control, passes bitmap setup calls through to it,
 * and reports itself as never focusable.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class PropertyManagerPageBitmap : PropertyManagerPageControl, IPropertyManagerPageControl
    {
        internal SolidWorks.Interop.sldworks.PropertyManagerPageBitmap _pmpBitmap => ComObject as SolidWorks.Interop.sldworks.PropertyManagerPageBitmap;

        /// <summary>
        /// The COM bitmap is passed up as the generic control interface, so base properties such as
        /// Visible work on it.
        /// </summary>
        internal PropertyManagerPageBitmap(SolidWorks.Interop.sldworks.PropertyManagerPageBitmap pmpBitmap) : base((object)pmpBitmap as SolidWorks.Interop.sldworks.PropertyManagerPageControl) { }
        public bool SetBitmapByName(string ColorBitmap, string MaskBitmap)
        {
            return _pmpBitmap.SetBitmapByName(ColorBitmap, MaskBitmap);
        }
        public bool SetStandardBitmap(int bitmap)
        {
            return _pmpBitmap.SetStandardBitmap(bitmap);
        }
        /// <summary>
        /// Returning false makes focus traversal step over bitmaps even when they are visible.
        /// </summary>
        public bool CanHaveFocus() { return false; }
        public bool IsVisible() { return Visible; }
    }
}
