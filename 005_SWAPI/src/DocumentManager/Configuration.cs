/*
 * Wraps a Document Manager configuration to read its metadata, list its components, and read, add
 * or delete its custom properties. Reads that can throw are rethrown as SWAPIException with
 * FunctionFailedError, keeping the original as the inner exception. Add and delete instead check
 * the API's boolean result and throw a plain Exception. Property types come back as the API's
 * integer enum cast to CustomInfoType. GetAllCustomPropertyNamesAndValues zips the four parallel
 * arrays the API returns into CustomPropertyInfo records.
 */
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SW_API.DocumentManager
{
    public class Configuration
    {
        private SolidWorks.Interop.swdocumentmgr.SwDMConfiguration14 _configuration;
        internal Configuration(SolidWorks.Interop.swdocumentmgr.SwDMConfiguration14 configuration)
        {
            _configuration = configuration;
        }

        public string AlternateName => _configuration.AlternateName2;
        public int BOMPartNoSource => _configuration.BOMPartNoSource;
        public string Comment => _configuration.Comment2;
        public bool Delete => _configuration.Delete;
        public string Description => _configuration.Description;
        public string Name => _configuration.Name2;
        public string PartitionStreamName => _configuration.PartitionStreamName;
        public string PreviewPNGStreamName => _configuration.PreviewPNGStreamName;
        public string PreviewStreamName => _configuration.PreviewStreamName;
        public int ShowChildComponentsInBOM => _configuration.ShowChildComponentsInBOM;
        public string StreamName => _configuration.StreamName;
        public int type => _configuration.type;

        public IEnumerable<Component> GetComponents()
        {
            // A null or non-array result becomes an empty sequence. Select is lazy, so new
            // Component wrappers are built on every enumeration, and Cast throws during
            // enumeration if an element is not an SwDMComponent9.
            return ((_configuration.GetComponents() as object[]) ?? Array.Empty<object>()).Cast<SolidWorks.Interop.swdocumentmgr.SwDMComponent9>().Select(c => new Component(c));
        }

        public string GetCustomPropertyValue(string fieldName)
        {
            // Convenience overload that discards the type as well as the linked-to text.
            return GetCustomPropertyValue(fieldName, out var type);
        }
        public string GetCustomPropertyValue(string fieldName, out CustomInfoType type)
        {
            try
            {
                // linkedTo is fetched but dropped here; the overload with three parameters returns
                // it.
                string result = _configuration.GetCustomPropertyValues(fieldName, out var ctype, out string linkedTo);
                type = (CustomInfoType)ctype;
                return result;
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }
        public void AddCustomProperty(string fieldName, CustomInfoType type, string value)
        {
            // The enum is converted by numeric value, so a CustomInfoType only maps correctly if
            // both enums use the same number for it.
            if (!_configuration.AddCustomProperty(fieldName, (SolidWorks.Interop.swdocumentmgr.SwDmCustomInfoType)type, value))
            {
                // A false return becomes a plain Exception, not SWAPIException, so a caller that
                // catches only SWAPIException will not catch it.
                throw new Exception("Failed to add custom propety " + fieldName + " to configuration " + _configuration.Name);
            }
        }
        public void DeleteCustomProperty(string fieldName)
        {
            if (!_configuration.DeleteCustomProperty(fieldName))
            {
                throw new Exception("Delete custom propety failed for " + fieldName);
            }
        }
        public string GetCustomProperty(string fieldName, out CustomInfoType type)
        {
            try
            {
                string result = _configuration.GetCustomProperty(fieldName, out var ctype);
                type = (CustomInfoType)ctype;
                return result;
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }

        /// <summary>
        /// Same shape as GetCustomProperty, but calls the API's GetCustomProperty2.
        /// </summary>
        public string GetCustomPropertyPreface(string fieldName, out CustomInfoType type)
        {
            try
            {
                string result = _configuration.GetCustomProperty2(fieldName, out var ctype);
                type = (CustomInfoType)ctype;
                return result;
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }
        public string GetCustomPropertyValue(string customProperty, out CustomInfoType type, out string linkedTo)
        {
            try
            {
                string result = _configuration.GetCustomPropertyValues(customProperty, out var ctype, out linkedTo);
                type = (CustomInfoType)ctype;
                return result;
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }
        public IEnumerable<CustomPropertyInfo> GetAllCustomPropertyNamesAndValues()
        {
            try
            {
                // The API fills four parallel arrays: names, types, linked-to texts and values.
                _configuration.GetAllCustomPropertyNamesAndValues(out var propNames, out var propTypes, out var linkedTo, out var resValues);
                // Only the names array is checked for null; the other three are assumed to be
                // present and indexed the same way.
                if (propNames == null)
                {
                    return Array.Empty<CustomPropertyInfo>();
                }
                else
                {
                    var props = propNames as IEnumerable<string>;
                    var types = propTypes as IEnumerable<SolidWorks.Interop.swdocumentmgr.SwDmCustomInfoType>;
                    var links = linkedTo as IEnumerable<string>;
                    var values = resValues as IEnumerable<string>;
                    List<CustomPropertyInfo> list = new List<CustomPropertyInfo>();
                    // Record i takes element i of every array. For example, names {"A","B"} and
                    // values {"1","2"} give two records, A=1 and B=2, each with its own type and
                    // link.
                    for (int i = 0; i < props.Count(); i++)
                    {
                        list.Add(new CustomPropertyInfo()
                        {
                            Name = props.ElementAt(i),
                            Type = (CustomInfoType)types.ElementAt(i),
                            LinkedTo = links.ElementAt(i),
                            Value = values.ElementAt(i)
                        });
                    }
                    return list;
                }
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }
        public IEnumerable<string> GetCustomPropertyNames()
        {
            try
            {
                // The "as" cast returns null, not an empty sequence, when the API result is not a
                // string sequence.
                return _configuration.GetCustomPropertyNames() as IEnumerable<string>;
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }
    }

    /// <summary>
    /// One row produced by GetAllCustomPropertyNamesAndValues.
    /// </summary>
    public class CustomPropertyInfo
    {
        public string? Name { get; set; }
        public CustomInfoType Type { get; set; }
        public string? LinkedTo { get; set; }
        public string? Value { get; set; }

        public override string ToString()
        {
            // Shows LinkedTo, not Value. For example, Name "Material" with an empty LinkedTo
            // prints "Material: ".
            return Name + ": " + LinkedTo;
        }
    }
}
