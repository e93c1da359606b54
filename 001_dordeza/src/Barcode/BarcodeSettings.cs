/*
 * Stores the barcode rule list and converts it to and from an XML string with XmlSerializer;
 * BarcodeModel reads it through fromXml.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace dordeza.Barcode
{
    [XmlRoot]
    public class BarcodeSettings
    {
        public  List<BarcodeEncoderRuleModel> Rules { get; set; } = new List<BarcodeEncoderRuleModel>();

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object while
        /// deserializing.
        /// </summary>
        public BarcodeSettings()
        {

        }

        public override string ToString()
        {
            return base.ToString();
        }


        public static BarcodeSettings fromXml(string xml)
        {
            // A null or empty setting yields an empty rule list instead of a parse exception, so
            // having nothing saved yet leads to the no-rules message.
            if(String.IsNullOrEmpty(xml)) return new BarcodeSettings();
            using (StringReader sr = new StringReader(xml))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(BarcodeSettings));
                return serializer.Deserialize(sr) as BarcodeSettings;
            }
        }

        public string toXml()
        {
            using (StringWriter sw = new StringWriter())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(BarcodeSettings));
                serializer.Serialize(sw, this);
                return sw.ToString();
            }
        }     
    }
}
