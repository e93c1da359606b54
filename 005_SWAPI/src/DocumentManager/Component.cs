/*
 * Wraps a Document Manager component (SwDMComponent9) so callers can read its configuration, type,
 * naming, visibility and placement, open the document it references, or swap it for another file.
 * Each member forwards directly to the wrapped COM object. The only conversions are casting the
 * integer document type to DocumentType, the Transform variant to double[], and the returned
 * document into a Document wrapper. ComponentData is a separate, freely settable holder with
 * similar fields and no link to a live component.
 */
using System;

namespace SW_API.DocumentManager
{
    public class Component
    {
        /// <summary>
        /// Set only by the internal constructor, so instances are created inside this assembly, for
        /// example by Configuration.GetComponents.
        /// </summary>
        SolidWorks.Interop.swdocumentmgr.SwDMComponent9 _component;

        internal Component(SolidWorks.Interop.swdocumentmgr.SwDMComponent9 component)
        {
            _component = component;
        }

        public int ConfigurationID
        {
            get
            {
                return _component.ConfigurationID;
            }
        }
        public string ConfigurationName
        {
            get
            {
                return _component.ConfigurationName;
            }
        }
        public DocumentType DocumentType
        {
            get
            {
                // The API's integer is cast without a check, so a code with no matching
                // DocumentType member still produces a value instead of throwing.
                return (DocumentType)_component.DocumentType;
            }
        }
        public int ExcludeFromBOM
        {
            get
            {
                return _component.ExcludeFromBOM;
            }
        }
        public bool IsVirtual
        {
            get
            {
                return _component.IsVirtual;
            }
        }
        public string Name
        {
            get
            {
                // Reads the API's Name2, not a member called Name.
                return _component.Name2;
            }
        }
        public string PathName
        {
            get
            {
                return _component.PathName;
            }
        }
        public string SelectName
        {
            get
            {
                return _component.SelectName;
            }
        }
        public double[] Transform
        {
            get
            {
                // The "as" cast yields null when the variant is not a double array, so callers
                // must handle null.
                return _component.Transform as double[];
            }
        }

        public int GetID()
        {
            return _component.GetID();
        }
        public bool IsEnvelope()
        {
            return _component.IsEnvelope();
        }
        public bool IsHidden()
        {
            return _component.IsHidden();
        }
        public bool IsSuppressed()
        {
            return _component.IsSuppressed();
        }
        /// <summary>
        /// The document is requested with the given readOnly value. Returns null when the
        /// API gives no document, and the status code is discarded.
        /// </summary>
        public Document? GetDocument(bool readOnly)
        {
            var res = _component.GetDocument2(readOnly, null, out var status);
            return res is null ? null : new Document(res);
        }
        /// <summary>
        /// The API's success flag is returned unchanged, and a failed replace does not throw.
        /// </summary>
        public bool Replace(string fileName, string configurationName, bool reattachMates)
        {
            return _component.Replace(fileName, configurationName, reattachMates);
        }

    }

    /// <summary>
    /// Plain holder with independent setters; no code here fills it from a Component.
    /// </summary>
    public class ComponentData
    {
        public string DocumentPath { get; set; }
        public DocumentType DocumentType { get; set; }

        public int ConfigurationID { get; set; }
        public string? ConfigurationName { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsSuppressed { get; set; }
        public bool IsHidden { get; set; }
        public string? Name { get; set; }
        public string? PathName { get; set; }
        public string? SelectName { get; set; }
        public double[]? Transform { get; set; }
    }
}
