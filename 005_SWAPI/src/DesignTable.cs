using Microsoft.CSharp.RuntimeBinder;
namespace SW_API
{
    public class DesignTable
    {
        SolidWorks.Interop.sldworks.DesignTable _designTable;
        public DesignTable(SolidWorks.Interop.sldworks.DesignTable designTable)
        {
            _designTable = designTable;
        }
        public bool UpdateTable()
        {
            // The value 2 is passed so the table only refreshes and no values are written into it.
            int forceUpdate = 2;
            //only update and not set any value, so forceUpdate = 2 only
            var result = _designTable.UpdateTable(forceUpdate, true);
            return result;
        }
        /// <summary>
        /// editing the file itself when the design table is open for editing, but all other open instances of SOLIDWORKS will display a read-only warning.
        /// asynchronous behavior, please check if the file is open before use the design table again.
        /// </summary>
        /// <param name="newWindow"></param>
        /// <returns></returns>
        public object EditTable(bool newWindow = true)
        {
            var result = _designTable.EditTable2(newWindow);
            return result;
        }
    }
}
