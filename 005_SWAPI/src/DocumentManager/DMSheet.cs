/*
 * Wraps a Document Manager drawing sheet and exposes its name and its views as DMView wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SW_API.DocumentManager
{

    public class DMSheet
    {
        SolidWorks.Interop.swdocumentmgr.SwDMSheet4 _sheet;

        internal DMSheet(SolidWorks.Interop.swdocumentmgr.SwDMSheet4 sheet)
        {
            _sheet = sheet;
        }
        public string Name => _sheet.Name;
        public IEnumerable<DMView> GetViews()
        {
            // A non-array result gives an empty sequence. An element that is not an SwDMView2
            // reaches DMView as null through the "as" cast.
            if (_sheet.GetViews() is not object[] o)
            {
                return Array.Empty<DMView>();
            }
            else
            {
                return o.Select(s => new DMView(s as SolidWorks.Interop.swdocumentmgr.SwDMView2));
            }
        }
    }
}
