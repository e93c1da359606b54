/*
 * Holds one equation read from a model, splitting its text into a name and a value expression on
 * '='.
 */
using System;

namespace SW_API
{
    public class Equation
    {
        public int Index { get; }

        public bool GlobalVariable { get; }

        public double EvaluatedValue { get; }

        public int ConfigurationOption { get; }

        public string FullEquation => ToString();

        public bool Disabled { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public Equation(int ix, string equation, double value, bool global, bool disabled, int configOpt)
        {
            Index = ix;
            GlobalVariable = global;
            ConfigurationOption = configOpt;
            EvaluatedValue = value;
            Disabled = disabled;

            // For "Len"=5, Name becomes Len and Value becomes 5; only the text between the first
            // and second '=' is kept as Value.
            if (equation.Split('=').Length > 1)
            {
                Name = equation.Split('=')[0].Trim('"').Trim();
                Value = equation.Split('=')[1].Trim();
            }
            else
            {
                // Text without '=' is logged and given placeholder name and value, so construction
                // does not fail.
                SWLogger.Warn("Unrecognized equation: " + equation + " !!! Values set to default.");
                Name = "unrecognized name";
                Value = "unrecognized value";
            }
        }

        /// <summary>
        /// Rebuilds the text with the name quoted, such as "Len" = 5; FullEquation returns this
        /// same string.
        /// </summary>
        public override string ToString() => $"\"{Name}\" = {Value}";
    }
}
