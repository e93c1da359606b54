using System;
using System.Collections.Generic;
using System.IO;
using SolidWorks.Interop.swdocumentmgr;

namespace SW_API.DocumentManager
{
    public partial class Document
    {
        /// <summary>
        /// The paths of every document this one references, searched for in its own folder.
        /// </summary>
        public IEnumerable<string> GetAllExternalReferences()
        {
            var options = (_document.Application as SwDMApplication).GetSearchOptionObject();
            options.AddSearchPath(Path.GetDirectoryName(_document.FullName));
            return _document.GetAllExternalReferences(options) as string[] ?? Array.Empty<string>();
        }
    }
}
