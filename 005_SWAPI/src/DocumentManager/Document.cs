/*
 * Wraps a SOLIDWORKS Document Manager document handle so that its custom properties,
 * configurations, components, sheets and where-used references can be read and changed without the
 * SOLIDWORKS application. The public constructor picks the document type from the file extension
 * and opens the file through a Document Manager application created with the license key. The
 * internal constructor wraps a handle that is already open. Custom-property methods act at
 * document level, at configuration level, or both, depending on CustomPropertyLevel, and compare
 * names case-insensitively by lowercasing. Component methods expand sub-assemblies either
 * depth-first, by opening each one read-only, or breadth-first through a queue of Configuration
 * objects. Changes reach disk only through Save or SaveAs, and Dispose closes and releases the
 * handle.
 */
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swdocumentmgr;
using SolidWorksTools;
using SolidWorksTools.File;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static SW_API.DmForms.DMFormsEnums;
using static System.Collections.Specialized.BitVector32;
using swConst = SolidWorks.Interop.swconst;
using swDocumentTypes = SolidWorks.Interop.swconst.swDocumentTypes_e;

namespace SW_API.DocumentManager
{
    public partial class Document : IDisposable
    {
        /// <summary>
        /// Passed to GetApplication on every construction from a path, so all instances opened that
        /// way share this one key.
        /// </summary>
        private static readonly string license_key = "<DOCUMENT_MANAGER_LICENSE_KEY>";

        /// <summary>
        /// Native handle that every member reads through. Both constructors set it, the internal
        /// one with an `as` cast, so it is null if the native object is not a SwDMDocument20.
        /// Dispose sets it back to null, after which members that touch it throw.
        /// </summary>
        private SolidWorks.Interop.swdocumentmgr.SwDMDocument20 _document;

        /// <summary>
        /// Read live from the native document on each access.
        /// </summary>
        public string FullName => _document.FullName;

        /// <summary>
        /// Enables getting and setting the values of custom properties and custom configuration properties in SOLIDWORKS files without opening the SOLIDWORKS application
        /// </summary>
        /// <param name="documentPath">Specify the full path and file name of the file. The file must have the appropriate extension (.sldprt, .sldasm, or .slddrw) for document type</param>
        /// <param name="openReadOnly">Allow write and replace operations on the custom properties of the file. Set true (read-only) only if you will be using the method with get operations.</param>
        public Document(string documentPath, bool openReadOnly)
        {
            // Every failure in here, including an unsupported extension and a failed open, is
            // logged and then rethrown to the caller.
            try
            {
                // This initial value is replaced by whichever extension branch below matches.
                var docType = SwDmDocumentType.swDmDocumentPart;

                // The match is case-insensitive and looks only at the ending. For example,
                // "C:\x\Bracket.SLDPRT" becomes a part, and the same extensions are checked for
                // assemblies and drawings.
                if (documentPath.ToLower().EndsWith("sldprt"))
                {
                    docType = SwDmDocumentType.swDmDocumentPart;
                }
                else if (documentPath.ToLower().EndsWith("sldasm"))
                {
                    docType = SwDmDocumentType.swDmDocumentAssembly;
                }
                else if (documentPath.ToLower().EndsWith("slddrw"))
                {
                    docType = SwDmDocumentType.swDmDocumentDrawing;
                }
                else
                {
                    docType = SwDmDocumentType.swDmDocumentUnknown;
                    // Any other extension ends construction here. The catch below logs this
                    // exception and rethrows it.
                    throw new SWAPIException("Invalid extension for this API!");
                }

                // A new Document Manager application object is created for each document opened
                // this way. The `as` cast gives null if the factory result is not a
                // SwDMApplication2.
                var swDocMgr = new SwDMClassFactoryClass().GetApplication(license_key) as SwDMApplication2;
                // Receives the open error code through the out argument of GetDocument. The value
                // set here is only a starting value.
                SwDmDocumentOpenError nRetVal = SwDmDocumentOpenError.swDmDocumentOpenErrorNone;

                // get the SW document object associated with this filename
                _document = swDocMgr.GetDocument(documentPath, docType, openReadOnly, out nRetVal) as SwDMDocument20;

                // A null handle means the open failed. The enum member name of the returned error
                // code becomes the exception message.
                if (_document == null)
                {
                    throw new Exception(nRetVal.ToString());
                }
            }
            catch (Exception ex)
            {
                SWLogger.Error(ExceptionEx.FunctionFailedError, ex);
                // Rethrows the same exception object after logging, so callers still see the
                // failure.
                throw ex;
            }
        }

        /// <summary>
        /// Wraps a handle obtained elsewhere, with no license check and no open call. Dispose on
        /// this wrapper will still close and release that handle.
        /// </summary>
        internal Document(ISwDMDocument documentNative)
        {
            _document = documentNative as SwDMDocument20;
        }

        public IEnumerable<string> GetCustomPropertyNames()
        {
            // The count guard returns an empty array instead of asking for the names of a document
            // that has none. The cast on the next line yields null if the COM result is not an
            // IEnumerable<string>.
            if (_document.GetCustomPropertyCount() <= 0)
                return new string[] { };
            return _document.GetCustomPropertyNames() as IEnumerable<string>;
        }

        public IEnumerable<CustomProperty> GetAllCustomPropertyNamesAndValues()
        {
            try
            {
                // Four parallel arrays come back as plain objects. Position i in each array
                // describes the same property.
                _document.GetAllCustomPropertyNamesAndValues(out object names, out object types, out object links, out object values);

                var propertyNames = names as IEnumerable<string>;
                var propertyType = types as IEnumerable<SwDmCustomInfoType>;
                var propertyLinks = links as IEnumerable<string>;
                var propertyValues = values as IEnumerable<string>;

                var customProperties = new List<CustomProperty>();

                // Count and ElementAt are evaluated on every pass, and the four sequences are
                // indexed together. For example, names ["Material","Mass"] produce two
                // CustomProperty entries, each taking its type, link and value from the same
                // index. A null names result throws here, and the catch below wraps that
                // exception.
                for (int i = 0; i < propertyNames.Count(); i++)
                {
                    customProperties.Add(
                    new CustomProperty
                    {
                        Name = propertyNames.ElementAt(i),
                        Type = propertyType.ElementAt(i).ToString(),
                        Link = propertyLinks.ElementAt(i),
                        Value = propertyValues.ElementAt(i)
                    });
                }

                return customProperties;
            }
            catch (Exception ex)
            {
                // Every failure, including a cast that produced null, surfaces as SWAPIException
                // with the original as its inner exception.
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }

        /// <summary>
        /// Alternative to GetAllCustomPropertyNamesAndValues that reads value, type and link of each custom property by its name.
        /// Assume zero custom properties if zero when asking swdocmgr api
        /// </summary>
        public IEnumerable<CustomPropertyInfo> GetAllCustomProperties()
        {
            var cpropinfos = new List<CustomPropertyInfo>();

            var ecprops = _document.GetCustomPropertyCount();

            // Going through GetCustomPropertyNames means a document with zero properties gives an
            // empty loop instead of a native call.
            var propnames = GetCustomPropertyNames();

            foreach (var pn in propnames)
            {
                SwDmCustomInfoType proptype;
                string propref;
                // One native call per name. It returns the value and delivers the type and the
                // linked reference through out arguments.
                var propvalue = _document.GetCustomPropertyValues(pn, out proptype, out propref);
                // The native SwDmCustomInfoType is converted to CustomInfoType by its numeric
                // value.
                var newprop = new CustomPropertyInfo
                {
                    Name = pn,
                    Type = (CustomInfoType)proptype,
                    Value = propvalue,
                    LinkedTo = propref
                };
                cpropinfos.Add(newprop);
            }

            return cpropinfos;
        }

        public IEnumerable<DMSheet> GetSheets()
        {
            // A null result from the native call is turned into an empty sequence, so callers can
            // always enumerate.
            var sheets = _document.GetSheets() as object[];
            if (sheets == null)
            {
                return Array.Empty<DMSheet>();
            }
            // The Select is lazy, so each enumeration of the result creates new DMSheet wrappers.
            // An element that is not a SwDMSheet4 is passed to DMSheet as null.
            return sheets.Select(s => new DMSheet(s as SwDMSheet4));
        }

        /// <summary>
        /// Searches a single root folder with a fixed filter value of 1. Callers who need other
        /// filters use the SearchOptions overload.
        /// </summary>
        public IEnumerable<string> WhereUsed(string rootFolder)
        {
            var options = new SwDMSearchOptionClass();
            options.AddSearchPath(rootFolder);
            options.SearchFilters = 1;
            // The native result is cast with `as`, so a result that is not a string sequence comes
            // back as null.
            return _document.WhereUsed(options) as IEnumerable<string>;
        }

        public IEnumerable<string> WhereUsed(SearchOptions dmSearchOptions)
        {
            // Uses the native options object held inside the SearchOptions wrapper, so the paths
            // and filters set through that wrapper apply here.
            var options = dmSearchOptions._searchOpts;
            return _document.WhereUsed(options) as IEnumerable<string>;
        }

        /// <summary>
        /// Adds every given path to fresh search options and leaves the filters at the defaults of
        /// GetSearchOptionObject. The native result is returned unconverted, as object.
        /// </summary>
        public object WhereUsed(string[] searchPaths)
        {
            try
            {
                var app = _document.Application as SwDMApplication;
                var options = app.GetSearchOptionObject();

                foreach (var searchPath in searchPaths)
                {
                    options.AddSearchPath(searchPath);
                }

                return _document.WhereUsed(options);
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }

        /// <summary>
        /// Returns fresh, empty search options from this document's application. Callers set
        /// SearchFilters and paths on them and pass them to WhereUsed(SearchOptions), as
        /// GetReferencedDrawings and GetComponetsRecursive do.
        /// </summary>
        public SearchOptions GetSearchOptionsObject()
        {
            var app = _document.Application as SwDMApplication;
            return new SearchOptions(app.GetSearchOptionObject());
        }

        /// <summary>
        /// Attempts to get a Custom Property if it matches a name and an optional value.
        /// Returns false if something goes wrong or if custom property by the specified name does not exist.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns>flag indicating success 'found cprop' configuration</returns>
        public bool CheckCustomPropertyExist(string name, string value = null, CustomPropertyLevel customPropertyLevel = CustomPropertyLevel.All, List<string> configurationNames = null)
        {
            // Becomes true only when a level that is checked passes. With All, the document-level
            // check and every selected configuration must all pass.
            bool found = false;

            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.At)
            {
                var cPropNames = GetCustomPropertyNames();

                if (cPropNames == null)
                {
                    return false;
                }

                // Names are compared by lowercasing both sides, so "Part No" matches "part no".
                if (!(cPropNames.Any(n => n.ToLower() == name.ToLower())))
                {
                    return false;
                }

                // The value is read using the caller's spelling of the name.
                var propValue = GetCustomProperty(name);

                // The value comparison is exact and case-sensitive. A null value means only the
                // existence of the name is checked.
                if (value != null && propValue != value)
                {
                    return false;
                }
                else
                {
                    found = true;
                }
            }

            // config specific cproperties
            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.ConfigurationSpecific)
            {
                // With no configurations, the result is whatever the document-level step decided.
                // For ConfigurationSpecific alone, that result is false.
                var configCount = _document.ConfigurationManager.GetConfigurationCount();

                if (configCount <= 0)
                {
                    return found;
                }

                var cfgNames = GetAllConfigurationNames();

                foreach (var cfgName in cfgNames)
                {
                    // A null list selects every configuration. Otherwise the configuration names
                    // must match the list exactly, because List.Contains is case-sensitive.
                    if (configurationNames == null || configurationNames.Contains(cfgName))
                    {
                        // get that configration
                        var thisCfg = GetConfiguration(cfgName);
                        var cPropConNames = thisCfg.GetCustomPropertyNames();

                        // One selected configuration without the property makes the whole answer
                        // false. For example, with configurations "Default" and "Alt" and the
                        // property only in "Default", the method returns false.
                        if (cPropConNames == null)
                        {
                            return false;
                        }

                        if (!(cPropConNames.Any(n => n.ToLower() == name.ToLower())))
                        {
                            return false;
                        }

                        string propValue = thisCfg.GetCustomProperty(name, out var _);

                        if (value != null && propValue != value)
                        {
                            return false;
                        }
                        else
                        {
                            found = true;
                        }
                    }
                }
            }

            // If configurationNames matches no configuration, the document-level result is
            // returned unchanged.
            return found;
        }

        /// <summary>
        /// Attemps to delete a Custom Property by a name.
        /// Returns false if something goes wrong or if custom property by the specified name has not been deleted.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>flag indicating success an actual deletion of a custom property</returns>
        public bool DeleteCustomProperty(string name, CustomPropertyLevel customPropertyLevel = CustomPropertyLevel.All, List<string> configurationNames = null)
        {
            // Becomes true when at least one level or configuration reported a deletion.
            var success = false;

            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.At)
            {
                var cPropNames = GetCustomPropertyNames();

                // The native delete runs only when a case-insensitive match exists, and it deletes
                // using the caller's spelling of the name.
                if (cPropNames != null && cPropNames.Any(n => n.ToLower() == name.ToLower()))
                {
                    // A failed document-level delete is only logged as a warning. The method then
                    // goes on to the configurations.
                    if (!_document.DeleteCustomProperty(name))
                    {
                        SWLogger.Warn(name + " not deleted from document level cprops of " + _document.FullName);
                    }
                    else
                    {
                        SWLogger.Info(name + " deleted from document level cprops of " + _document.FullName);
                        success = true;
                    }
                }
            }

            // config specific cproperties
            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.ConfigurationSpecific)
            {
                // With no configurations, only the document-level result is returned.
                var configCount = _document.ConfigurationManager.GetConfigurationCount();

                if (configCount <= 0)
                {
                    return success;
                }

                var cfgNames = GetAllConfigurationNames();

                foreach (var cfgName in cfgNames)
                {
                    if (configurationNames == null || configurationNames.Contains(cfgName))
                    {
                        var thisCfg = GetConfiguration(cfgName);
                        var cPropNames = thisCfg.GetCustomPropertyNames();

                        if (cPropNames != null)
                        {
                            if (cPropNames.Any(n => n.ToLower() == name.ToLower()))
                            {
                                // Its outcome is not inspected here. If this call does not throw,
                                // the configuration counts as deleted.
                                thisCfg.DeleteCustomProperty(name);
                                success = true;
                                SWLogger.Info(name + " deleted from configuration " + cfgName + " cprops of " + _document.FullName);
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Unlike the bool-returning variants, this method treats an existing name as an error and
        /// throws. The document-level add happens before any configuration is touched and is not
        /// undone if a later configuration throws.
        /// </summary>
        public void AddCustomProperty(string name, string value, CustomPropertyLevel customPropertyLevel = CustomPropertyLevel.All, List<string> configurationNames = null)
        {
            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.At)
            {
                // Reads the names directly from the native document, without the count guard. A
                // null result skips the duplicate check.
                var cPropNames = _document.GetCustomPropertyNames() as IEnumerable<string>;

                if (cPropNames != null && cPropNames.Any(n => n.ToLower() == name.ToLower()))
                {
                    throw new Exception("Custom property name " + name + " already exist in this document: " + _document.FullName);
                }

                // Document-level properties added here are always of text type.
                if (!_document.AddCustomProperty(name, SwDmCustomInfoType.swDmCustomInfoText, value))
                {
                    throw new Exception("Failed to add custom property name " + name + " to document: " + _document.FullName);
                }

                SWLogger.Info("Custom property " + name + " (value: " + value + ") added to " + _document.FullName);
            }

            // config specific cproperties
            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.ConfigurationSpecific)
            {
                var configCount = _document.ConfigurationManager.GetConfigurationCount();

                // A document with no configurations stops here, after any document-level add.
                if (configCount <= 0)
                {
                    return ;
                }

                var cfgNames = GetAllConfigurationNames();

                foreach (var cfgName in cfgNames)
                {
                    // if anything specified in the list of configs, check that.
                    if (configurationNames == null || configurationNames.Contains(cfgName))
                    {
                        // get that configration
                        var thisCfg = GetConfiguration(cfgName);
                        var cPropNames = thisCfg.GetCustomPropertyNames();
                        
                        if(cPropNames != null)
                        {
                            if(cPropNames.Any(n => n.ToLower() == name.ToLower()))
                            {
                                // Throwing inside the loop leaves the property already added in
                                // the configurations processed earlier.
                                throw new Exception("Custom property name " + name + " already exist in this document " + _document.FullName + " configuration " + thisCfg.Name);
                            }
                        }

                        try
                        {
                            thisCfg.AddCustomProperty(name, CustomInfoType.Text, value);
                            SWLogger.Info("Custom property " + name + " (value: " + value + ") added in configuration " + cfgName + " of " + _document.FullName);
                        }
                        catch(Exception ex)
                        {
                            // Uses the names read before the add to choose the log message, then
                            // rethrows the original exception.
                            if (cPropNames.Any(n => n.ToLower() == name.ToLower()))
                            {
                                SWLogger.Error("Custom property " + name + " failed to add case insensitive duplicate " + cfgName + " of " + _document.FullName + "!");
                            }
                            else 
                            {
                                SWLogger.Error("Custom property " + name + " failed to add in configuration " + cfgName + " of " + _document.FullName + "!");
                            }

                            throw ex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the name at the chosen levels and configurations, then adds it with the new
        /// value. The add step skips any place where the delete did not remove the name. Returns
        /// true only if something was added.
        /// </summary>
        public bool AddOrReplaceCustomProperty(string name, string value, CustomPropertyLevel customPropertyLevel = CustomPropertyLevel.All, List<string> configurationNames = null)
        {
            // delete property wherever it already exists.
            DeleteCustomProperty(name, customPropertyLevel, configurationNames);

            return AddIfMissingCustomProperty(name, value, customPropertyLevel, configurationNames);

        }

        /// <summary>
        /// Adds the property only where the name is absent, so existing values are never
        /// overwritten. Returns true if at least one level or configuration received it.
        /// </summary>
        public bool AddIfMissingCustomProperty(string name, string value, CustomPropertyLevel customPropertyLevel = CustomPropertyLevel.All, List<string> configurationNames = null)
        {
            bool success = false;

            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.At)
            {
                // A null names result is treated as "no properties", so the add goes ahead.
                var cPropNames = _document.GetCustomPropertyNames() as IEnumerable<string>;

                if (cPropNames == null || !cPropNames.Any(n => n.ToLower() == name.ToLower()))
                {
                    if (!_document.AddCustomProperty(name, SwDmCustomInfoType.swDmCustomInfoText, value))
                    {
                        // A native add that returns false throws. An existing name does not throw;
                        // it just skips this level.
                        throw new Exception("Failed to add custom property name " + name + " to document: " + _document.FullName);
                    }
                    success = true;
                }

            }

            // config specific cproperties
            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.ConfigurationSpecific)
            {
                var configCount = _document.ConfigurationManager.GetConfigurationCount();

                if (configCount <= 0)
                {
                    return success;
                }

                var cfgNames = GetAllConfigurationNames();

                foreach (var cfgName in cfgNames)
                {
                    // if anything specified in the list of configs, check that.
                    if (configurationNames == null || configurationNames.Contains(cfgName))
                    {
                        // get that configration
                        var thisCfg = GetConfiguration(cfgName);
                        var cPropNames = thisCfg.GetCustomPropertyNames();

                        if (cPropNames != null)
                        {
                            if (cPropNames.Any(n => n.ToLower() == name.ToLower()))
                            {
                                // This configuration already has the name (case-insensitively), so
                                // it is left untouched and does not affect success.
                                continue;
                            }
                        }

                        // Configuration-level properties added here are always of text type.
                        thisCfg.AddCustomProperty(name, CustomInfoType.Text, value);
                        SWLogger.Info("Custom property " + name + " added in configuration " + cfgName + " of " + _document.FullName + "!!");
                        success = true;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Renames by copying: it reads the old value and type, deletes the old name and adds the
        /// new name with that type and value. Only the value and type are carried over. An existing
        /// newName at a given level or configuration leaves the old property there.
        /// </summary>
        public bool ReplaceCustomPropertyName(string oldName, string newName, CustomPropertyLevel customPropertyLevel = CustomPropertyLevel.All, List<string> configurationNames = null)
        {
            var success = false;

            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.At)
            {
                // The count guard avoids reading names from a document that has no document-level
                // properties.
                var cPropertCount = _document.GetCustomPropertyCount();

                if (cPropertCount > 0)
                {
                    var cPropNames = _document.GetCustomPropertyNames() as IEnumerable<string>;

                    if (cPropNames != null && cPropNames.Any(n => n.ToLower() == oldName.ToLower()))
                    {
                        // these strings are just contained..therefore changes to string means nothing has changed in document
                        // there does not look to be any way to do a replace/rename on property and get value + type... 
                        var oldValue = _document.GetCustomProperty2(oldName, out SwDmCustomInfoType cType);


                        // The duplicate check runs before the delete, so an existing newName keeps
                        // the old property untouched.
                        if (cPropNames.Any(n => n.ToLower() == newName.ToLower()))
                        {
                            SWLogger.Error("Custom property " + newName + " already exists in " + _document.FullName + ", " + oldName + " not replaced!");
                        }
                        else if (_document.DeleteCustomProperty(oldName))
                        {
                            // This check uses the names read before the delete. If newName already
                            // exists, the old property is kept, nothing is added, and
                            // success stays false.
                            if (!cPropNames.Any(n => n.ToLower() == newName.ToLower()))
                            {
                                // The new property gets the type read from the old one, not a
                                // fixed text type.
                                if (_document.AddCustomProperty(newName, cType, oldValue))
                                {
                                    SWLogger.Info("Custom property " + oldName + " replaced with " + newName + " in " + _document.FullName + "!!");
                                    success = true;
                                }
                                else
                                {
                                    SWLogger.Error("Custom property " + newName + " failed to replace " + oldName + " in " + _document.FullName + "!");
                                }
                            }

                        }
                        else
                        {
                            // A delete refused by the native document is only logged. The
                            // configuration step still runs.
                            SWLogger.Error("Custom property " + oldName + " cannot be deleted from " + _document.FullName);
                        }
                    }
                }
            }

            // config specific cproperties
            if (customPropertyLevel == CustomPropertyLevel.All ||
                customPropertyLevel == CustomPropertyLevel.ConfigurationSpecific)
            {
                var configCount = _document.ConfigurationManager.GetConfigurationCount();

                if (configCount <= 0)
                {
                    // With no configurations, only the document-level outcome is returned.
                    return success;
                }

                var cfgNames = GetAllConfigurationNames();

                foreach (var cfgName in cfgNames)
                {
                    // if anything specified in the list of configs, check that.
                    if (configurationNames == null || configurationNames.Contains(cfgName))
                    {
                        // get that configration
                        var thisCfg = GetConfiguration(cfgName);
                        var cPropNames = thisCfg.GetCustomPropertyNames();

                        if (cPropNames != null)
                        {
                            if (cPropNames.Any(n => n.ToLower() == oldName.ToLower()))
                            {
                                // Reads the value and type from this configuration so the new
                                // property can be recreated with both.
                                var oldValue = thisCfg.GetCustomProperty(oldName, out CustomInfoType cType);

                                if (cPropNames.Any(n => n.ToLower() == newName.ToLower()))
                                {
                                    SWLogger.Error("Custom property " + newName + " already exists in configuration " + cfgName + " of " + _document.FullName + ", " + oldName + " not replaced!");
                                    // Skips only this configuration. The others are still
                                    // processed.
                                    continue;
                                }

                                try
                                {
                                    SWLogger.Debug("Deleting old custom property " + oldName + " from config " + cfgName);
                                    // A delete failure is logged and rethrown, which stops the
                                    // loop for the remaining configurations.
                                    thisCfg.DeleteCustomProperty(oldName);
                                }
                                catch (Exception ex)
                                {
                                    SWLogger.Error("Custom property " + oldName + " cannot be deleted in configuration " + cfgName + " of " + _document.FullName + "!");
                                    throw ex;
                                }

                                try
                                {
                                    // As at document level, an existing newName leaves the old
                                    // property in place without being replaced.
                                    if (!cPropNames.Any(n => n.ToLower() == newName.ToLower()))
                                    {
                                        SWLogger.Debug("Adding custom property " + newName + " to config " + cfgName);
                                        // If this add throws, oldName has already been removed
                                        // from this configuration, and the exception propagates.
                                        thisCfg.AddCustomProperty(newName, cType, oldValue);
                                        SWLogger.Info("Custom property " + oldName + " replaced with " + newName + " (add) in configuration " + cfgName + " of " + _document.FullName + "!!");
                                        success = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    SWLogger.Error("Custom property failed to replace " + oldName + " with " + newName + " in configuration " + cfgName + " of " + _document.FullName + "!");
                                    throw ex;
                                }
                            }
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Reads a document-level value by name. The type returned through the ref argument is
        /// discarded, so only the value text comes back.
        /// </summary>
        public string GetCustomProperty(string fieldName)
        {
            SwDmCustomInfoType cType = new SwDmCustomInfoType();
            return _document.GetCustomProperty(fieldName, ref cType);
        }

        /// <summary>
        /// Depth-first expansion. The result starts with this configuration's components, then each
        /// expanded sub-assembly's full list is appended in loop order. Every sub-assembly is
        /// opened read-only as its own Document and disposed right after its components are read.
        /// </summary>
        public ComponentData[] GetComponentsForConfiguration(string configurationName, bool topLevelOnly)
        {
            try
            {
                var fullCompList = new List<ComponentData>();

                var componentData = GetComponents(configurationName);

                fullCompList.AddRange(componentData);

                // Returns only the first level, with no sub-documents opened.
                if (topLevelOnly)
                {
                    return componentData.ToArray();
                }
                else
                {
                    // find all assemblies that are subcomponents that are not hidden or suppressed
                    foreach (var component in componentData)
                    {
                        // Parts and hidden or suppressed assemblies stay in the list but are not
                        // expanded.
                        if (component.DocumentType == DocumentType.Assembly && !component.IsHidden && !component.IsSuppressed)
                        {
                            var subAssyPath = component.PathName;

                            // Falls back to a file with the same name in this document's folder.
                            // For example, a missing C:\old\Sub.sldasm referenced from
                            // D:\proj\Top.sldasm is looked for as D:\proj\Sub.sldasm.
                            if (!File.Exists(subAssyPath))
                            {
                                // determine of the referenced missing assembly exits in same folder as current assembly.
                                var parentFolder = Path.GetDirectoryName(this.FullName);
                                subAssyPath = Path.Combine(parentFolder, Path.GetFileName(subAssyPath));

                                if (!File.Exists(subAssyPath))
                                {
                                    // Raised inside the try, so the caller receives it wrapped in
                                    // SWAPIException.
                                    throw new FileNotFoundException("Component reference " + component.PathName + " does not exist! Fix SW references first!");
                                }
                            }

                            // The using block closes and releases the sub-document even when the
                            // recursive call throws.
                            using (Document subDoc = new Document(subAssyPath, true))
                            {
                                // Recurses with the configuration the component refers to, not
                                // with this document's configuration name.
                                var subAssemblyCompList = subDoc.GetComponentsForConfiguration(component.ConfigurationName, topLevelOnly);
                                fullCompList.AddRange(subAssemblyCompList);
                            }
                        }
                    }
                    return fullCompList.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Each level of recursion wraps the inner failure again, so a deep failure arrives
                // nested several times.
                throw new SWAPIException("GetComponentsForConfiguration failed!", ex);
            }
        }

        /// <summary>
        /// Returns one level of components for the named configuration, as flat ComponentData
        /// records.
        /// </summary>
        public ComponentData[] GetComponents(string configurationName)
        {
            try
            {
                var configuration = _document.ConfigurationManager.GetConfigurationByName(configurationName) as SwDMConfiguration14;
                // An unknown configuration name or a non-SwDMConfiguration14 result throws instead
                // of returning an empty array.
                if (configuration == null)
                {
                    throw new SWAPIException("Failed to retrieve configuration " + configurationName);
                }

                var componentList = configuration.GetComponents() as object[];
                if (componentList == null)
                {
                    throw new SWAPIException("Failed to retrieve all components for active configuration " + configurationName + "!");
                }
                // Cast throws if an element is not a SwDMComponent9. The catch below wraps that
                // exception.
                var components = componentList.Cast<SwDMComponent9>().ToArray();

                var dmComponentCount = components.Count();
                var componentDataList = new List<ComponentData>();

                var index = 0;

                foreach (var c in components)
                {
                    // DocumentPath records this document, the parent assembly, while PathName is
                    // the component's own file. DocumentType is converted from the native value by
                    // number.
                    var componentData = new ComponentData
                    {
                        ConfigurationID = c.ConfigurationID,
                        DocumentType = (DocumentType)c.DocumentType,
                        IsVirtual = c.IsVirtual,
                        Name = c.Name2,
                        ConfigurationName = c.ConfigurationName,
                        PathName = c.PathName,
                        DocumentPath = this.FullName,
                        SelectName = c.SelectName,
                        Transform = c.Transform as double[],
                        IsSuppressed = c.IsSuppressed(),
                        IsHidden = c.IsHidden()
                    };

                    componentDataList.Add(componentData);
                    index++;
                    // Writes one progress dot to the console per component.
                    Console.Write(".");
                }
                return componentDataList.ToArray();
            }
            catch (Exception ex)
            {
                throw new SWAPIException("GetComponents failed!", ex);
            }
        }

        /// <summary>
        /// Breadth-first alternative to GetComponentsForConfiguration. Configurations wait in a
        /// queue, and every component found is recorded. Each assembly's referenced configuration
        /// is queued, so nested assemblies are handled after the current level. For each component,
        /// drawings that reference it are collected into drawingRefs.
        /// </summary>
        public List<ComponentData> GetComponetsRecursive(string configurationName, out List<string> drawingRefs)
        {
            // get all components for any document type represented.
            // while there are configurations in queue
            // get current configuration
            // foreach component...get conmponent document and add to queue

            try
            {
                // will init queue with activeconfig.
                var topLevelConfig = this.GetConfiguration(configurationName);

                if (topLevelConfig == null)
                {
                    throw new SWAPIException("Failed to retrieve configuration " + configurationName);
                }

                // Holds the configurations still to be expanded. It is seeded with the requested
                // top-level configuration.
                Queue<Configuration> configurationQueue = new Queue<Configuration>();
                configurationQueue.Enqueue(topLevelConfig);

                // some empty list of doc refs to fill up with recursive call
                drawingRefs = new List<string>();

                // we want a list of Component data - aggregated components from all configs we loop through.  use for bom.
                List<ComponentData> allComponentsForAllConfigurationsinQueue = new List<ComponentData>();

                // Runs until every queued assembly configuration has been expanded, one level per
                // dequeue.
                while (configurationQueue.Any())
                {
                    var config = configurationQueue.Dequeue();
                    var components = config.GetComponents();

                    if (components == null)
                    {
                        // The message names the top-level configuration even when a nested
                        // configuration failed.
                        throw new SWAPIException("Failed to retrieve all components for active configuration " + configurationName + "!");
                    }

                    foreach (var component in components)
                    {
                        var componentData = new ComponentData
                        {
                            ConfigurationID = component.ConfigurationID,
                            DocumentType = component.DocumentType,
                            IsVirtual = component.IsVirtual,
                            Name = component.Name,
                            ConfigurationName = component.ConfigurationName,
                            PathName = component.PathName,
                            SelectName = component.SelectName,
                            Transform = component.Transform,
                            IsSuppressed = component.IsSuppressed(),
                            IsHidden = component.IsHidden()
                        };

                        // what else could ref the component document without risk of recursion?
                        // get the drawings for this component - could be part or assembly
                        var componentDoc = component.GetDocument(true); // may not be in an open doc

                        // Only run queries for drawings if wehre used drawing query
                        var dmfSearchOpts = componentDoc.GetSearchOptionsObject();
                        // A fixed filter value that differs from the ones used in
                        // WhereUsed(string) and GetReferencedDrawings.
                        dmfSearchOpts.SearchFilters = 20;

                        //get proj drawings folder 
                        // whether or not these are projected drawings...using a projGrawing folder does great job narrowing results...
                        var projDrawingFolder = Directory.GetParent(this._document.FullName);
                        dmfSearchOpts.AddSearchPath(projDrawingFolder.FullName);


                        // this should always return results....
                        var drawingReferences = componentDoc.WhereUsed(dmfSearchOpts);

                        // A null where-used result is skipped. Results are appended without
                        // de-duplication, so a drawing that references several components appears
                        // once for each of them.
                        if (drawingReferences != null)
                        {
                            // Gather up from this iteration
                            drawingRefs.AddRange(drawingReferences);
                        }

                        // Drawing is the leaf of the references...along with parts
                        if (componentData.DocumentType == DocumentType.Assembly)
                        {
                            // Queues the assembly's referenced configuration from the component's
                            // own document.
                            var childIteration = componentDoc.GetConfiguration(componentData.ConfigurationName);
                            configurationQueue.Enqueue(childIteration);

                        }

                        // Every component is recorded, including hidden and suppressed ones,
                        // whether it is a part or an assembly.
                        allComponentsForAllConfigurationsinQueue.Add(componentData);
                    }
                }

                return allComponentsForAllConfigurationsinQueue;
            }
            catch (Exception ex)
            {
                throw new SWAPIException("GetComponents failed!", ex);
            }
        }


        /// <summary>
        /// Finds documents that reference this one using filter value 85. Without search paths, it
        /// searches only the folder that holds this document.
        /// </summary>
        public List<string> GetReferencedDrawings(List<string> searchPaths = null)
        {
            var dmfSearchOpts = GetSearchOptionsObject();
            dmfSearchOpts.SearchFilters = 85;


            // search options need at least 1 search path. 
            // default to where this document is, as 99% of the time its a drawing, and if its a drawing and 
            // performance is a concern, search is likely speified by caller depening on their path structure,
            if (searchPaths == null || searchPaths.Count == 0)
            {
                // Replaces only the local parameter, so a caller's empty list is not modified.
                searchPaths = new List<string>() { Path.GetDirectoryName(FullName) };
            }

            foreach (var searchPath in searchPaths)
            {
                dmfSearchOpts.AddSearchPath(searchPath);
            }

            // this should always return results....
            // finding an empty array back and crashing due to not being able to instruct vault to autocheck out something.
            // may be a quirk of whereused successful only when sw maximized
            return WhereUsed(dmfSearchOpts)?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Gets all components in an assembly/drw for Active conifiguration including component count.
        /// Including count is from a manual count compared to only SwDMConfiguration could show,
        /// and it does not consider hidden state.
        /// But this gets back everything in the assembly, including hidden parts and hidden diff configs
        /// even though those are not in configaration generally either.
        /// </summary>
        public Dictionary<string, int> GetAllComponentCount()
        {
            // Keys are component names from the active configuration, and values count how often
            // each name occurs. A name seen again increments its count instead of adding a key.
            Dictionary<string, int> components = new Dictionary<string, int>();

            foreach (var component in this.GetActiveConfiguration().GetComponents())
            {
                if (components.Keys.Contains(component.Name))
                {
                    components[component.Name]++;
                }
                else
                {
                    components.Add(component.Name, 1);
                }
            }

            return components;
        }

        /// <summary>
        /// This will get all components in an active configuration 1 level deep.
        /// </summary>
        public ComponentData[] GetActiveConfigurationComponents()
        {
            // One level only, using the configuration currently active in the file.
            return GetComponents(GetActiveConfigurationName());
        }

        public Configuration GetConfiguration(string configurationName)
        {
            // Never returns null. An unknown name passes null into the Configuration constructor
            // instead.
            return new Configuration(_document.ConfigurationManager.GetConfigurationByName(configurationName) as SwDMConfiguration14);
        }

        public Configuration GetActiveConfiguration()
        {
            var config = GetActiveConfigurationName();
            return new Configuration(_document.ConfigurationManager.GetConfigurationByName(config) as SwDMConfiguration14);
        }

        public string GetActiveConfigurationName()
        {
            // The name is read from the file's stored active configuration.
            return _document.ConfigurationManager.GetActiveConfigurationName();
        }

        public bool ContainsConfiguration(string configurationName)
        {
            // Exact, case-sensitive membership test against the file's configuration names.
            return (_document.ConfigurationManager.GetConfigurationNames() as string[]).Contains(configurationName);
        }
        /// <summary>
        /// Returns false at the first name that is not defined. An empty input returns true.
        /// </summary>
        public bool ContainsAllConfigurations(IEnumerable<string> configurations)
        {
            var definedConfigs = _document.ConfigurationManager.GetConfigurationNames() as IEnumerable<string>;

            foreach (var config in configurations)
            {
                if (!definedConfigs.Contains(config))
                {
                    return false;
                }
            }
            return true;
        }

        public IEnumerable<string> GetAllConfigurationNames()
        {
            // The count guard returns an empty array before the native name list is requested. The
            // custom-property methods rely on this method to decide which configurations to visit.
            if (_document.ConfigurationManager.GetConfigurationCount() <= 0)
            {
                return new string[] { };
            }

            return _document.ConfigurationManager.GetConfigurationNames() as IEnumerable<string>;
        }

        /// <summary>
        /// Points a stored reference of this document at a new path. The change is only in memory
        /// until Save or SaveAs.
        /// </summary>
        public void ReplaceReference(string originalReference, string replacementReference)
        {
            string original = originalReference;
            this.GetAllExternalReferences();

            _document.ReplaceReference(original, replacementReference);
        }

        public void Save()
        {
            // Writes changes back to the file this document was opened from. Only the two error
            // codes checked below throw; any other code returns quietly.
            var saveError = _document.Save();

            if (saveError == SwDmDocumentSaveError.swDmDocumentSaveErrorFail)
            {
                throw new SWAPIException("Failed to save to read only document "+_document.FullName+"!");
            }
            else if (saveError == SwDmDocumentSaveError.swDmDocumentSaveErrorReadOnly)
            {
                throw new SWAPIException("Error saving document changes to "+_document.FullName+"!");
            }
        }

        public bool SaveAs(string path)
        {
            // Returns true only when the native save reports no error. No exception is thrown.
            return _document.SaveAs(path) == SwDmDocumentSaveError.swDmDocumentSaveErrorNone;
        }

        /// <summary>
        /// Closes the document, then releases the COM object. The null check makes a second Dispose
        /// call do nothing.
        /// </summary>
        public void Dispose()
        {
            // free reference
            if (_document != null)
            {
                _document.CloseDoc();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_document);
                // Clearing the field is what makes repeat calls to Dispose harmless.
                _document = null;
            }
        }
    }
}
