/*
 * Converts the library's configuration-option enum to the SolidWorks interop value; only All and
 * This are mapped.
 */
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public static class EnumerationMappings
    {
        public static swInConfigurationOpts_e GetInternalConfigurationOptions(ConfigurationOptions state)
        {
            switch (state)
            {
                case ConfigurationOptions.All:
                    return swInConfigurationOpts_e.swAllConfiguration;
                case ConfigurationOptions.This:
                    return swInConfigurationOpts_e.swThisConfiguration;
                // Any other value throws instead of defaulting.
                default:
                    throw new SWAPIException("Not yet implemented option!");
            }
        }
    }
}
