/*
 * Reads a repository XML file and returns one Repository, chosen either by a substring of its
 * Ident or by its position in the list. Each call opens and deserializes the whole file again.
 */
using nordaTra.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace nordaTra
{
    public static class RepositoryManager
    {
        public static Repository GetRepositoryByIdent(string xmlPath, string identContains)
        {
            var serializer = new XmlSerializer(typeof(Model.RepositoryXml));
            using (StreamReader reader = new StreamReader(xmlPath))
            {
                var repositoryXML = serializer.Deserialize(reader) as RepositoryXml;

                // Matching uses the unquoted Ident. Find returns the first match, or null when
                // none matches or the list is missing.
                return repositoryXML?.Repositories?.List?.Repositories?.Find(r => r.Ident.Contains(identContains));
            }
        }

        public static Repository GetRepositoryByIndex(string xmlPath, int index)
        {
            var serializer = new XmlSerializer(typeof(RepositoryXml));
            using (StreamReader reader = new StreamReader(xmlPath))
            {
                var repositoryXML = serializer.Deserialize(reader) as RepositoryXml;

                // An index outside the list throws ArgumentOutOfRangeException, while a missing
                // list gives null.
                return repositoryXML?.Repositories?.List?.Repositories?[index];
            }
        }
    }
}
