// Stands in for the CAD host's Document Manager (SolidWorks.Interop.swdocumentmgr), which reads documents
// without the application. It needs a licence key and no valid key exists here, so the class factory
// refuses every key: GetApplication gives null and code that needs it stops there. Its other members do nothing
// and return the default: the jobs read them, but no code reaches them past the refused key.
namespace SolidWorks.Interop.swdocumentmgr
{
    public partial class SwDMClassFactoryClass
    {
        /// <summary>
        /// Every key gives null here, a valid one included, unlike the real class factory, which
        /// returns the Document Manager application for a valid licence key.
        /// </summary>
        public object GetApplication(string licenseKey) => null;
    }
}

// Members that no code reaches past the refused key.
namespace SolidWorks.Interop.swdocumentmgr
{
    public partial class ISwDMDocument
    {
    }
    public partial class ISwDMSearchOption
    {
        public void AddSearchPath(string rootFolder) { }
        public void ClearAllSearchPaths() { }
        public object GetAllSearchPaths() => default;
        public void RemoveSearchPath(string path) { }
        public int SearchFilters { get; set; }
    }
    public partial class SwDMApplication
    {
        /// <summary>
        /// Gives null in this stub, unlike the real application, which returns a search option
        /// object for its search paths.
        /// </summary>
        public SwDMSearchOption GetSearchOptionObject() => default;
    }
    public partial class SwDMApplication2 : SwDMApplication
    {
        /// <summary>
        /// This stub always returns null and sets nRetVal to swDmDocumentOpenErrorNone, so a null
        /// document comes with no error code. The real call returns the opened document, or sets an
        /// error code when it cannot open the file.
        /// </summary>
        public object GetDocument(string documentPath, SwDmDocumentType docType, bool openReadOnly, out SwDmDocumentOpenError nRetVal) { nRetVal = default; return default; }
    }
    public partial class SwDMClassFactoryClass
    {
    }
    public partial class SwDMComponent9
    {
        public int ConfigurationID { get; set; }
        public string ConfigurationName { get; set; }
        public SwDmDocumentType DocumentType { get; set; }
        public int ExcludeFromBOM { get; set; }
        public dynamic GetDocument2(bool p0, object p1, out dynamic status) { status = default; return default; }
        public int GetID() => default;
        public bool IsEnvelope() => default;
        public bool IsHidden() => default;
        public bool IsSuppressed() => default;
        public bool IsVirtual { get; set; }
        public string Name2 { get; set; }
        public string PathName { get; set; }
        public bool Replace(string fileName, string configurationName, bool reattachMates) => default;
        public string SelectName { get; set; }
        public object Transform { get; set; }
    }
    public partial class SwDMConfiguration14
    {
        public bool AddCustomProperty(string fieldName, SwDmCustomInfoType p1, string value) => default;
        public string AlternateName2 { get; set; }
        public int BOMPartNoSource { get; set; }
        public string Comment2 { get; set; }
        public bool Delete { get; set; }
        public bool DeleteCustomProperty(string fieldName) => default;
        public string Description { get; set; }
        public void GetAllCustomPropertyNamesAndValues(out dynamic propNames, out dynamic propTypes, out dynamic linkedTo, out dynamic resValues) { propNames = default; propTypes = default; linkedTo = default; resValues = default; }
        public object GetComponents() => default;
        public string GetCustomProperty(string fieldName, out dynamic ctype) { ctype = default; return default; }
        public string GetCustomProperty2(string fieldName, out dynamic ctype) { ctype = default; return default; }
        public object GetCustomPropertyNames() => default;
        public string GetCustomPropertyValues(string fieldName, out dynamic ctype, out string linkedTo) { ctype = default; linkedTo = default; return default; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string PartitionStreamName { get; set; }
        public string PreviewPNGStreamName { get; set; }
        public string PreviewStreamName { get; set; }
        public int ShowChildComponentsInBOM { get; set; }
        public string StreamName { get; set; }
        public int type { get; set; }
    }
    public enum SwDmCustomInfoType { swDmCustomInfoText }
    public partial class SwDMDocument20 : ISwDMDocument
    {
        public bool AddCustomProperty(string name, SwDmCustomInfoType swDmCustomInfoText, object value) => default;
        public object Application { get; set; }
        public void CloseDoc() { }
        public dynamic ConfigurationManager { get; set; }
        public bool DeleteCustomProperty(string name) => default;
        public string FullName { get; set; }
        public void GetAllCustomPropertyNamesAndValues(out object names, out object types, out object links, out object values) { names = default; types = default; links = default; values = default; }
        public object GetAllExternalReferences(SwDMSearchOption options) => default;
        public string GetCustomProperty(string fieldName, ref SwDmCustomInfoType cType) => default;
        public dynamic GetCustomProperty2(string oldName, out SwDmCustomInfoType cType) { cType = default; return default; }
        public int GetCustomPropertyCount() => default;
        public object GetCustomPropertyNames() => default;
        public dynamic GetCustomPropertyValues(string pn, out SwDmCustomInfoType proptype, out string propref) { proptype = default; propref = default; return default; }
        public object GetSheets() => default;
        public void ReplaceReference(string original, string replacementReference) { }
        public dynamic Save() => default;
        public SwDmDocumentSaveError SaveAs(string path) => default;
        public object WhereUsed(object options) => default;
    }
    public enum SwDmDocumentOpenError { swDmDocumentOpenErrorNone }
    public enum SwDmDocumentSaveError { swDmDocumentSaveErrorFail, swDmDocumentSaveErrorReadOnly, swDmDocumentSaveErrorNone }
    public enum SwDmDocumentType { swDmDocumentPart, swDmDocumentAssembly, swDmDocumentDrawing, swDmDocumentUnknown }
    public partial class SwDMSearchOption : ISwDMSearchOption
    {
    }
    public partial class SwDMSearchOptionClass : SwDMSearchOption
    {
    }
    public partial class SwDMSheet4
    {
        public object GetViews() => default;
        public string Name { get; set; }
    }
    public partial class SwDMView2
    {
        public string Name { get; set; }
        public string ReferencedConfiguration { get; set; }
        public string ReferencedDocument { get; set; }
        public string SheetName { get; set; }
    }
}
