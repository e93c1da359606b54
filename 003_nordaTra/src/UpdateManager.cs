/*
 * Downloads an XML document from the given URL as one string and deserializes it into
 * ApplicationUpdate. Network and XML errors propagate to the caller.
 */
using System.IO;
using System.Xml.Serialization;

namespace nordaTra
{
    public static class UpdateManager
    {
        public static ApplicationUpdate GetApplicationUpdateInfo(string updateXmlUrl)
        {
            StringReader stringReader = null;

            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                stringReader = new StringReader(client.DownloadString(updateXmlUrl));
            }

            var serializer = new XmlSerializer(typeof(ApplicationUpdate));

            return serializer.Deserialize(stringReader) as ApplicationUpdate;
        }
    }
}
