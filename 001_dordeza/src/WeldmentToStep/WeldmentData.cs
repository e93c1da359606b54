/*
 * Plain settable property bag with no logic: five strings naming a file, configuration, body,
 * material and folder, plus a string-to-string property dictionary.
 */
using System.Collections.Generic;

namespace dordeza.WeldmentToStep
{
    public class WeldmentData
    {
        public string FileName { get; set; }
        public string ConfigurationName { get; set; }
        public string BodyName { get; set; }
        public string BodyMaterialName { get; set; }
        public string WeldmentFolderName { get; set; }
        public Dictionary<string, string> WeldmentProperties { get; set; }
    }
}
