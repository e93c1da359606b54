/*
 * Wraps the SOLIDWORKS configuration manager of one ModelDocument. It creates Configuration
 * wrappers for the active or newly added configuration and forwards configuration parameter reads
 * and writes, mostly through SWExtension helpers.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorksTools;

namespace SW_API
{
    public class ConfigurationManager : SWComObject
    {
        protected ModelDocument _document;

        internal SolidWorks.Interop.sldworks.ConfigurationManager _configurationManager { get { return ComObject as SolidWorks.Interop.sldworks.ConfigurationManager; } }

        internal ConfigurationManager(SolidWorks.Interop.sldworks.ConfigurationManager configurationManager, ModelDocument document) : base(configurationManager, ReleaseMode.RM_RELEASE)
        {
            _document = document;
        }

        public ModelDocument Document
        {
            get
            {
                return _document;
            }
        }

        public Configuration ActiveConfiguration
        {
            get
            {
                // Builds a new wrapper on every read, bound to this manager's document and that
                // document's SldWorks instance, so two reads give two distinct objects.
                return new Configuration(_configurationManager.ActiveConfiguration, _document, _document.SWInstance);
            }
        }

        public bool GetConfigurationParameters(string configurationName, out string[] keys, out string[] values)
        {
            return SWExtension.SW_GetConfigurationParams(_configurationManager, configurationName, out keys, out values);
        }

        public bool SetConfigurationParameters(string configurationName, string[] keys, string[] values)
        {
            // The string arrays are assigned to object locals because the helper takes them by ref
            // as object.
            object kArray = keys;
            object vArray = values;
            return SWExtension.SW_SetConfigurationParams(_configurationManager, configurationName, ref kArray, ref vArray);
        }

        public Configuration AddConfiguration(string name, string comment, string alternateName, ConfigurationOptions2 options, string parentConfigName, string description)
        {
            // The options flags are passed as their integer value. The new configuration gets the
            // same document and SldWorks instance as this manager.
            return new Configuration(SWExtension.SW_AddConfiguration(_configurationManager, name, comment, alternateName, (int)options, parentConfigName, description), Document, Document.SWInstance);
        }

        public int GetConfigurationParamsCount(string confName)
        {
            return _configurationManager.GetConfigurationParamsCount(confName);
        }

}
}
