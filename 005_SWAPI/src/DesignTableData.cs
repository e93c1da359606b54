/*
 * Holds design-table values grouped by configuration name, where each configuration maps to an
 * ordered list of key/value pairs. setValue creates a configuration's list on first use and
 * appends to it, while getValue reads through getConfigurationValues, which never adds entries.
 */
using System;
using System.Collections.Generic;

namespace SW_API
{
    public class DesignTableData
    {
        public Dictionary<string, List<Tuple<string, object>>> Configurations { get; set; } = new Dictionary<string, List<Tuple<string, object>>>();
        public void setValue(string configName, string key, object value)
        {
            try
            {
                var configdic = getOrCreateConfigurationValue(configName);
                // Appends without checking for an existing key, so setting the same key twice
                // keeps both pairs, and getValue then returns the earlier one because Find stops
                // at the first match.
                configdic.Add(new Tuple<string, object>(key, value));
            }
            catch
            {
                // Any failure, such as a null configName rejected by the dictionary, is rethrown
                // as a plain Exception naming the key, value and configuration.
                throw new Exception($"Failed add {key}, {value} to configuration {configName}!");
            }

        }

        public object getValue(string configName, string key)
        {
            var valuelist = getConfigurationValues(configName);
            var pair = valuelist?.Find(it => it.Item1 == key);
            // A null result means either that the configuration or key is absent or that the
            // stored value itself is null; callers cannot tell these apart.
            if (pair != null) { return pair.Item2; }
            else { return null; }
        }
        public List<Tuple<string, object>> getOrCreateConfigurationValue(string configName) //<PartNo., the rigelated value of Keyvaluelist>
        {
            List<Tuple<string, object>> ret;
            if (!Configurations.TryGetValue(configName, out ret))
            {
                // The assignment inside the argument both stores the new list and returns it, so
                // callers append to the same instance the dictionary holds.
                Configurations.Add(configName, ret = new List<Tuple<string, object>>());
            }
            return ret;
        }
        public List<Tuple<string, object>> getConfigurationValues(string configName) //<PartNo., the rigelated value of Keyvaluelist>
        {
            List<Tuple<string, object>> ret;
            if (!Configurations.TryGetValue(configName, out ret))
            {
                return null;
            }
            return ret;
        }
    }
}
