/*
 * Wraps a SolidWorks PDF export data object, passing each call straight through and converting
 * sheet lists and the sheet choice to interop arrays and integers.
 */
using System.Collections.Generic;
using System.Linq;

using SW = SolidWorks.Interop.sldworks;


namespace SW_API.Data
{
    public class ExportPdf
    {
        internal SW.ExportPdfData _data;
        /// <summary>
        /// Internal, so only this assembly builds it around an existing interop object.
        /// </summary>
        internal ExportPdf(SW.ExportPdfData data)
        {
            _data = data;
        }

        public bool ExportAs3D
        {
            get { return _data.ExportAs3D; }
            set { _data.ExportAs3D = value; }
        }

        public bool ViewPdfAfterSaving
        {
            get { return _data.ViewPdfAfterSaving; }
            set { _data.ViewPdfAfterSaving = value; }
        }

        public List<string> GetSheets()
        {
            // The interop returns sheet names as an object array, so each element is cast to
            // string.
            return (_data.GetSheets() as object[]).Cast<string>().ToList();
        }
        public int GetWhichSheets()
        {
            return _data.GetWhichSheets();
        }
        public bool SetSheets(ExportDataSheetsToExport whichSheets, List<string> sheetNames)
        {
            // The enum is sent as its integer value.
            return _data.SetSheets((int)whichSheets, sheetNames.ToArray());
        }

    }
}
