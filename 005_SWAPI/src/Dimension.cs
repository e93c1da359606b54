/*
 * Wraps a native SolidWorks dimension as a double-typed ParameterBase whose value is read and
 * written only in the current configuration. Value routes reads through getValueThisConfiguration
 * and writes through setUserValueThisConfiguration. SetValueFromString parses text first and then
 * assigns Value, so all three write paths end in the same SetValue3 call.
 */
using System;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class Dimension : ParameterBase
    {
        /// <summary>
        /// Recasts the base ComObject on every access and yields null when the stored object is not
        /// a native Dimension, so members then fail with NullReferenceException.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Dimension _dimension
        {
            get
            {
                return (ComObject as SolidWorks.Interop.sldworks.Dimension);
            }
        }

        internal Dimension(SolidWorks.Interop.sldworks.Dimension dimension) : base(dimension)
        {
        }

        /// <summary>
        /// Set the dimension of the current Configuration
        /// </summary>
        public bool setUserValueThisConfiguration(double valueInUserUnits)
        {
            // Returns true only when SetValue3 reports swSetValue_Successful; any other status
            // comes back as false rather than an exception.
            return _dimension.SetValue3(valueInUserUnits, (int)swSetValueInConfiguration_e.swSetValue_InThisConfiguration, "") == (int)swSetValueReturnStatus_e.swSetValue_Successful;
        }

        /// <summary>
        /// Get the value of the current configuration
        /// </summary>
        /// <returns></returns>
        public double getValueThisConfiguration()
        {
            // GetValue3 returns an array, and only its first element is used; if the result is not
            // a double array, the cast gives null and indexing throws.
            return (_dimension.GetValue3((int)swInConfigurationOpts_e.swThisConfiguration, "") as double[])[0];
        }

        /// <summary>
        /// 获取当前Dimension的系统尺寸值，在SolidWorks中为米，目前仅用于Dimension类型的获取。
        /// </summary>
        /// <returns>当前Dimension的系统尺寸值。</returns>
        public double GetSystemValueThisConfiguration()
        {
            // Follows the same pattern as getValueThisConfiguration but calls GetSystemValue3, so
            // the two differ only in which value scale they report.
            return (_dimension.GetSystemValue3((int)swInConfigurationOpts_e.swThisConfiguration, "") as double[])[0];
        }

        public override string Name
        {
            get
            {
                return _dimension.Name;
            }
            set
            {
                _dimension.Name = value;
            }
        }

        public string FullName
        {
            get
            {
                return _dimension.FullName;
            }
        }

        public override ValueType Type => ValueType.Double;

        public bool ReadOnly
        {
            get
            {
                return _dimension.ReadOnly;
            }
            set
            {
                _dimension.ReadOnly = value;
            }
        }

        public DimensionDrivenState DrivenState
        {
            get
            {
                return (DimensionDrivenState)_dimension.DrivenState;
            }
            set
            {
                _dimension.DrivenState = (int)value;
            }
        }

        /// <summary>
        /// Gets/Sets the value in default unit setting
        /// </summary>
        public override object Value
        {
            get
            {
                return getValueThisConfiguration();
            }
            set
            {
                var userValue = Convert.ToDouble(value);
                setUserValueThisConfiguration(userValue);
            }
        }

        public override void SetValueFromString(string value)
        {
            // With only AllowDecimalPoint, "12.5" parses to 12.5, but "-3", " 4" or "1e3" fail and
            // throw, because no sign, whitespace or exponent styles are allowed.
            if (!double.TryParse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out double doubleVal))
            {
                throw new SWAPIException("Could not parse dimension value from string");
            }
            Value = doubleVal;
        }
    }

}
