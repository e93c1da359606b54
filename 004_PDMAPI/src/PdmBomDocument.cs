using System.Collections.Generic;
using System.Xml.Serialization;

namespace PDM_API
{
    /// <summary>
    /// One BOM row in PdmBomXml: the file's ID and its configuration with the row's values.
    /// </summary>
    public class document
    {
        [XmlAttribute]
        public int pdmweid { get; set; }

        public configuration configuration { get; set; }

        /// <summary>
        /// Turns each quantity into the flat quantity in the top document: the row's own quantity times
        /// its parent's flat quantity, down the tree. A row without a whole-number quantity passes its
        /// parent's on.
        /// </summary>
        public void SumFlatQuantities(int parentQty, string qtyAttr)
        {
            int qty = parentQty;
            var att = configuration?.attributes?.Find(a => a.name == qtyAttr);
            int ownQty;
            if (att != null && int.TryParse(att.value, out ownQty))
            {
                qty = ownQty * parentQty;
                att.value = qty.ToString();
            }

            if (configuration?.references != null)
            {
                foreach (var child in configuration.references.documents)
                {
                    child.SumFlatQuantities(qty, qtyAttr);
                }
            }
        }
    }

    public class configuration
    {
        [XmlAttribute]
        public string name { get; set; }

        public List<attribute> attributes { get; set; }

        public references references { get; set; }
    }

    public class attribute
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string value { get; set; }
    }

    public class references
    {
        [XmlElement("document")]
        public List<document> documents { get; set; } = new List<document>();
    }
}
