/*
 * Wraps a SOLIDWORKS custom property manager to list, read and write custom properties by name.
 * Reads call Get5; a missing property becomes KeyNotFoundException, while an unresolved one only
 * logs a warning. GetAllValues turns the parallel arrays from GetAll3 into CustomProperty records.
 * Writes pick a SOLIDWORKS property type from the exact CLR type of the value, always delete and
 * re-add the property, and throw if the result is not AddedOrChanged.
 */
namespace SW_API
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using SolidWorks.Interop.sldworks;
    using SolidWorks.Interop.swconst;
    using SolidWorksTools;


    public class CustomPropertyManager
    {
        internal SolidWorks.Interop.sldworks.CustomPropertyManager _customPropertyManager;

        public CustomPropertyManager(SolidWorks.Interop.sldworks.CustomPropertyManager customPropertyManager)
        {
            _customPropertyManager = customPropertyManager;
        }

        /// <summary>
        /// Matches the exact runtime type, so types such as float or long fall through to Unknown,
        /// and decimal maps to Double. A null value throws on GetType.
        /// </summary>
        private SolidWorks.Interop.swconst.swCustomInfoType_e GetValueType(object value)
        {
            if (value.GetType() == typeof(string))
            {
                return swCustomInfoType_e.swCustomInfoText;
            }

            if (value.GetType() == typeof(double))
            {
                return swCustomInfoType_e.swCustomInfoDouble;
            }

            if (value.GetType() == typeof(bool))
            {
                return swCustomInfoType_e.swCustomInfoYesOrNo;
            }

            if (value.GetType() == typeof(decimal))
            {
                return swCustomInfoType_e.swCustomInfoDouble;
            }

            if (value.GetType() == typeof(int))
            {
                return swCustomInfoType_e.swCustomInfoNumber;
            }

            if (value.GetType() == typeof(DateTime))
            {
                return swCustomInfoType_e.swCustomInfoDate;
            }

            return swCustomInfoType_e.swCustomInfoUnknown;
        }

        public IEnumerable<CustomProperty> GetAllValues()
        {
            object names = null;
            object types = null;
            object values = null;
            object status = null;
            object links = null;

            // GetAll3 fills five parallel arrays and returns how many entries they hold. Only that
            // count drives the loop, so a count of zero returns an empty list.
            var count = _customPropertyManager.GetAll3(
               ref names,
               ref types,
               ref values,
               ref status,
               ref links);

            var properties = new List<CustomProperty>(count);

            for (int i = 0; i < count; i++)
            {
                // Each array is read at the same index i, so entry i of names, values, status,
                // types and links together describe one property.
                var name = (names as IEnumerable<string>).ElementAt(i);
                var value = (values as IEnumerable<string>).ElementAt(i);
                var resolved = (status as IEnumerable<int>).ElementAt(i);
                var type = (types as IEnumerable<int>).ElementAt(i);
                var link = (links as IEnumerable<int>).ElementAt(i);

                // The link is stored as its integer text, while the resolve status and the type
                // are stored as enum member names.
                properties.Add(new CustomProperty()
                {
                    Name = name,
                    Value = value,
                    Link = link.ToString(),
                    Resolved = ((swCustomInfoGetResult_e)resolved).ToString(),
                    Type = ((swCustomInfoType_e)type).ToString()
                });
            }

            return properties;
        }

        public string[] GetNames()
        {
            var names = _customPropertyManager.GetNames();

            // A manager with no names yields an empty array instead of null.
            if(names == null)
            {
                return new string[0];
            }

            return names as string[];
        }

        public bool LinkAll
        {
            get { return _customPropertyManager.LinkAll; }
            set { _customPropertyManager.LinkAll = value; }
        }

        public string GetValue(string field)
        {
            return GetValue(field, out string _);
        }

        public bool TryGetEvaluatedValue(string field, out string evaluatedValueOut)
        {
            try
            {
                // Any exception, including the KeyNotFoundException for a missing property,
                // becomes a false result with an empty string.
                evaluatedValueOut = GetValue(field, out string _);
                return true;
            }
            catch(Exception ex)
            {
                evaluatedValueOut = "";
                return false;
            }
        }

        public string GetValue(string field, out string valueOut)
        {
            string evaluatedValue;
            bool wasResolved;
            string value;
            // The raw value arrives in value and the evaluated text in evaluatedValue, while the
            // return code tells whether the property exists.
            int returnValue = _customPropertyManager.Get5(field, false, out value, out evaluatedValue, out wasResolved);

            if(returnValue == (int)swCustomInfoGetResult_e.swCustomInfoGetResult_NotPresent)
            {
                throw new KeyNotFoundException("Custom property does not exist: " + field);
            }

            // An unresolved value is still returned; only a warning is logged.
            if(!wasResolved)
            {
                SWLogger.Warn("Custom property was not resolved! " + field + " - " + evaluatedValue);
            }

            valueOut = value;
            return evaluatedValue;
        }
        

        /// <summary>
        /// Add or update a custom property.
        /// </summary>
        /// <param name="fieldName">Name of the custom property.</param>
        /// <param name="value">Value of the custom property (int, double, string etc) </param>
        public void AddOrUpdate(string fieldName, object value)
        {
            var type = GetValueType(value);

            // Uses value.ToString() with the current culture, so 1.5 may be written as "1,5" on
            // some locales. AddOrUpdateString uses invariant formatting instead.
            var result = _customPropertyManager.Add3(fieldName, (int)type, value.ToString(), (int)swCustomPropertyAddOption_e.swCustomPropertyDeleteAndAdd);
            // Delete-and-add replaces any existing property of the same name, so success must
            // report AddedOrChanged, and any other result throws.
            if (result != (int)swCustomInfoAddResult_e.swCustomInfoAddResult_AddedOrChanged)
            {
                throw new Exception("Failed to add or update value: " + fieldName);
            }
        }

        public void AddOrUpdateString(string fieldName, object value)
        {
            var type = GetValueType(value);
            // Type and text come from the same exact type checks, so an unsupported type is
            // written with Unknown type and empty text.
            var valueString = GetValueString(value);

            var result = _customPropertyManager.Add3(fieldName, (int)type, valueString, (int)swCustomPropertyAddOption_e.swCustomPropertyDeleteAndAdd);
            if (result != (int)swCustomInfoAddResult_e.swCustomInfoAddResult_AddedOrChanged)
            {
                throw new Exception("Failed to add or update value: " + fieldName);
            }
        }

        private string GetValueString(object value)
        {
            if (value.GetType() == typeof(string))
            {
                return value.ToString();
            }

            if (value.GetType() == typeof(double))
            {
                // The invariant culture keeps a period as the decimal separator, so 2.75 stays
                // "2.75".
                return ((double)value).ToString(CultureInfo.InvariantCulture);
            }

            if (value.GetType() == typeof(bool))
            {
                bool boolValue = (bool)value;
                if (boolValue)
                {
                    return "Yes";
                }
                else
                {
                    return "0";
                }
            }

            if (value.GetType() == typeof(decimal))
            {
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            }

            if (value.GetType() == typeof(int))
            {
                return ((int)value).ToString(CultureInfo.InvariantCulture);
            }
            if (value.GetType() == typeof(DateTime))
            {
                // DateTime uses its default ToString, which follows the current culture.
                return value.ToString();
            }
            // Types that are not handled above are written as an empty string.
            return "";
        }
    }
}
