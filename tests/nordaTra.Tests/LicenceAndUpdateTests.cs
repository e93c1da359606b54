/*
 * Covers three helpers: the serial check when no serial is given, reading update info from an XML
 * file reached by a file URI, and looking up repositories in a saved XML list by ident and by
 * index.
 */
using System;
using System.IO;
using nordaTra;
using nordaTra.Model;
using Xunit;

namespace nordaTra.Tests
{
    public class LicenceAndUpdateTests
    {
        [Fact]
        public void SerialCheckRefusesWithoutSerialOnThisMachine()
        {
            // With a null serial the check throws a plain Exception whose message names the
            // registry lookup.
            var e = Assert.Throws<Exception>(() => SWLC.checkValidSolidworksSerialOrThrow((string)null));
            Assert.Equal("Failed to find SolidWorks serial from registry!", e.Message);
        }

        [Fact]
        public void UpdateInfoIsReadFromFileUrl()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "<ApplicationUpdate><ApplicationName>tools</ApplicationName><LatestVersion>2.1.0</LatestVersion><WebsiteUrl>https://update.example</WebsiteUrl></ApplicationUpdate>");

            // new Uri(path).AbsoluteUri turns the temp path into a file URI, so the reader is
            // given a local file.
            var update = UpdateManager.GetApplicationUpdateInfo(new Uri(path).AbsoluteUri);

            Assert.Equal("2.1.0", update.LatestVersion);
            Assert.Equal("https://update.example", update.WebsiteUrl);
        }

        [Fact]
        public void RepositoryIsFoundByIdentAndByIndex()
        {
            var path = Path.GetTempFileName();
            new RepositoryXml(new System.Collections.Generic.List<Repository>
            {
                new Repository { Ident = "parts-main", Uri = "https://git.example/parts" },
                new Repository { Ident = "tools-dev", Uri = "https://git.example/tools" },
            }).saveToFile(path);

            // The shorter ident "tools" is enough to find "tools-dev".
            Assert.Equal("https://git.example/tools", RepositoryManager.GetRepositoryByIdent(path, "tools").Uri);
            Assert.Equal("parts-main", RepositoryManager.GetRepositoryByIndex(path, 0).Ident);
            Assert.Null(RepositoryManager.GetRepositoryByIdent(path, "missing"));
        }
    }
}
