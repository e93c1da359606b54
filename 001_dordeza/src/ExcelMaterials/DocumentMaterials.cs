/*
 * Holds a document path and material records grouped by string key; the dictionary starts empty,
 * so entries can be added without a null check.
 */
using dordeza.ExcelMaterials;
using SolidWorks.Interop.sldworks;
using SW_API;
using System.Collections.Generic;


namespace dordeza.ExcelMaterials
{
    public class DocumentMaterials
    {
        public string DocumentPath { get; set; }
        public Dictionary<string, List<MaterialData>> MaterialsData { get; set; } = new Dictionary<string, List<MaterialData>>();

        public DocumentMaterials()
        {

        }
    }
   
   
}
