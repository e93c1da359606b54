/*
 * Starts from a fresh database at the given or default path. It adds an assembly document holding
 * two part references, two configurations and a custom property, then three part documents, and
 * saves them with one SaveChanges call. It prints the client's count, configuration,
 * custom-property, duplicate, where-used and reference queries, keyed by the assembly's Id or by
 * file name. Last it backs the database up to a .sql file beside it, clears the database, restores
 * it from that file and prints the document count after clearing and after restoring.
 */
using System;
using System.IO;
using System.Linq;
using SWLibraryDatabase.Models;
using SystemEx;

namespace SWLibraryDatabase.Example
{
    /// <summary>
    /// Fills a new library database through SWLibraryDbClient, queries it, backs it up and
    /// restores it. Usage: SWLibraryDatabase.Example.exe [library.db]
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            var dbPath = Path.GetFullPath(args.Length > 0 ? args[0] : "library.db");
            // Removes the database a previous run left at this path so this run does not reopen
            // it; File.Delete does not throw when the file is absent.
            File.Delete(dbPath);
            // The library paths below sit under a lib folder beside the database, but only their
            // names are stored: nothing is created on disk.
            var lib = Path.Combine(Path.GetDirectoryName(dbPath), "lib");
            using (var client = SWLibraryDbClient.GetOrCreate(dbPath))
            {
                var top = Document(Path.Combine(lib, "asm", "frame.sldasm"), "sldasm", "c1");
                top.References.Add(Reference(Path.Combine(lib, "prt", "bolt.sldprt")));
                top.References.Add(Reference(Path.Combine(lib, "prt", "plate.sldprt")));
                top.Configurations.Add(new Configuration { ConfigurationName = "Default" });
                top.Configurations.Add(new Configuration { ConfigurationName = "Long" });
                top.CustomProperties.Add(new CustomProperty { Name = "Material", Type = "Text", Value = "S235" });
                client.AddDocument(top);
                client.AddDocument(Document(Path.Combine(lib, "prt", "bolt.sldprt"), "sldprt", "c2"));
                client.AddDocument(Document(Path.Combine(lib, "prt", "plate.sldprt"), "sldprt", "c3"));
                // This part has the same file name and checksum "c2" as the bolt added two lines
                // up but lives in another folder, so both duplicate queries below have a pair they
                // can match.
                client.AddDocument(Document(Path.Combine(lib, "old", "bolt.sldprt"), "sldprt", "c2"));
                client.SaveChanges();

                Console.WriteLine("documents: " + client.GetDocumentsCount());
                Console.WriteLine("configurations of frame: " + string.Join(", ", client.GetDocumentConfigurations(top.Id).Select(c => c.ConfigurationName)));
                Console.WriteLine("with Material: " + string.Join(", ", client.GetDocumentsByCustomProperty("Material", false).Select(d => d.FileName)));
                Console.WriteLine("same checksum: " + string.Join(", ", client.GetSameHashFileDuplicates().Select(t => t.Item2)));
                Console.WriteLine("same name: " + string.Join(", ", client.GetSameNameDuplicates().Select(t => t.Item2)));
                // WhereUsed takes a bare file name and answers with IDs, and each ID is turned
                // back into a file name through GetDocumentById.
                Console.WriteLine("bolt.sldprt used in: " + string.Join(", ", client.WhereUsed("bolt.sldprt").Select(id => client.GetDocumentById(id).FileName)));
                Console.WriteLine("references of frame: " + string.Join(", ", client.GetUniqueReferences(top.Id, true).Select(r => r.Filename)));

                // The backup sits beside the database with the extension swapped, for example
                // C:\data\library.db gives C:\data\library.sql.
                var backup = Path.ChangeExtension(dbPath, ".sql");
                client.BackupDatabase(backup);
                client.ClearDatabase();
                Console.WriteLine("after clearing: " + client.GetDocumentsCount());
                client.RestoreDatabase(backup);
                Console.WriteLine("after restoring " + backup + ": " + client.GetDocumentsCount());
            }
        }

        /// <summary>
        /// Path keeps the path as given, while Dir and FileName are cut from the normalized form,
        /// so they follow whatever NormalizePath rewrites.
        /// </summary>
        static SWDocument Document(string path, string type, string checksum)
        {
            var normalized = PathEx.NormalizePath(path);
            return new SWDocument { Path = path, NormalizedPath = normalized, Dir = Path.GetDirectoryName(normalized), FileName = Path.GetFileName(normalized), Type = type, CheckSum = checksum };
        }

        static DocumentReference Reference(string path)
        {
            var normalized = PathEx.NormalizePath(path);
            return new DocumentReference { ReferenceAbsolutePath = path, NormalizedPath = normalized, Dir = Path.GetDirectoryName(normalized), Filename = Path.GetFileName(normalized) };
        }
    }
}
