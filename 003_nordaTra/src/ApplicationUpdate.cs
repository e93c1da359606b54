/*
 * Holds the application name, latest version and website link read from an update XML document by
 * UpdateManager.
 */
using System.Xml.Serialization;

namespace nordaTra
{
    public class ApplicationUpdate
    {
        public string ApplicationName { get; set; }

        public string LatestVersion { get; set; }

        public string WebsiteUrl { get; set; }
    }
}
