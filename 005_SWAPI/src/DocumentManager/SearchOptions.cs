/*
 * Wraps the Document Manager search-option object. Each call casts it to its interface to add,
 * remove, list or clear search paths, or to read or write the search filter value.
 */
using System.Collections.Generic;

namespace SW_API.DocumentManager
{
    public class SearchOptions
    {
        internal SolidWorks.Interop.swdocumentmgr.SwDMSearchOption _searchOpts;

        internal SearchOptions(SolidWorks.Interop.swdocumentmgr.SwDMSearchOption searchOpts)
        {
            this._searchOpts = searchOpts;
        }

        public void AddSearchPath(string path)
        {
            ((SolidWorks.Interop.swdocumentmgr.ISwDMSearchOption)this._searchOpts).AddSearchPath(path);
        }

        public void RemoveSearchPath(string path)
        {
            ((SolidWorks.Interop.swdocumentmgr.ISwDMSearchOption)this._searchOpts).RemoveSearchPath(path);
        }

        public IEnumerable<string> GetAllSearchPaths()
        {
            // The "as" conversion returns null when the interop result is not an
            // IEnumerable<string>.
            return ((SolidWorks.Interop.swdocumentmgr.ISwDMSearchOption)this._searchOpts).GetAllSearchPaths() as IEnumerable<string> ;
        }

        public void ClearAllSearchPaths()
        {
            ((SolidWorks.Interop.swdocumentmgr.ISwDMSearchOption)this._searchOpts).ClearAllSearchPaths();
        }

        /// <summary>
        /// The raw int filter value passes through unchanged in both directions.
        /// </summary>
        public int SearchFilters { get => ((SolidWorks.Interop.swdocumentmgr.ISwDMSearchOption)this._searchOpts).SearchFilters; set => ((SolidWorks.Interop.swdocumentmgr.ISwDMSearchOption)this._searchOpts).SearchFilters = value; }


    }
}
