/*
 * Plain data holder for a part's file, configuration, body, material, folder, sheet-metal and
 * flat-pattern names, its thickness as text, and extra named properties.
 */
using System.Collections.Generic;
namespace dordeza.SheetMetalToDxf
{
    public class SheetMetalData
    {
        public string FileName { get; set; }
        public string ConfigurationName { get; set; }
        public string BodyName { get; set; }
        public string BodyMaterialName { get; set; }
        public string BodyFolderName { get; set; }
        public string SheetMetalName { get; set; }
        public string SheetThickness { get; set; }
        public string FlatPatternName { get; set; }
        /// <summary>
        /// Nothing here creates this dictionary, so it stays null until a caller assigns one.
        /// </summary>
        public Dictionary<string, string> SheetMetalProperties { get; set; }
    }
}
