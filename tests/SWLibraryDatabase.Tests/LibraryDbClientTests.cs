/*
 * Tests SWLibraryDbClient against a new SQLite database file per test in the temp folder. Document
 * builds an SWDocument whose path and reference paths sit under one lib folder. Each document gets
 * a normalized path, a lower-case file name, its extension as type and a given checksum. The tests
 * add such documents, call SaveChanges, then query references, duplicates, backups and clears.
 * Every fact uses SQLiteFact, so it is skipped unless the process runs on linux-x64.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SWLibraryDatabase.Models;
using SystemEx;
using Xunit;

namespace SWLibraryDatabase.Tests
{
    /// <summary>
    /// A fact that runs on the native SQLite library, which the build copies for linux-x64 only.
    /// </summary>
    public sealed class SQLiteFactAttribute : FactAttribute
    {
        public SQLiteFactAttribute()
        {
            // A non-null Skip makes xUnit report the fact as skipped instead of running it.
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux) || RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "The native SQLite library is copied beside the tests for linux-x64 only.";
        }
    }

    public class LibraryDbClientTests
    {
        /// <summary>
        /// The folder is never created: documents here need paths only, not files.
        /// </summary>
        static readonly string Lib = Path.Combine(Path.GetTempPath(), "lib");

        /// <summary>
        /// A new GUID file per call, so no two tests share rows.
        /// </summary>
        static string NewDbPath() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        static SWDocument Document(string relativePath, string checksum, params string[] references)
        {
            var path = Path.Combine(Lib, relativePath);
            // The file name is lower-cased, so names that differ only in case become the same
            // FileName.
            var doc = new SWDocument { Path = path, NormalizedPath = PathEx.NormalizePath(path), FileName = Path.GetFileName(path).ToLowerInvariant(), Type = Path.GetExtension(path), CheckSum = checksum };
            // Each reference gets both its absolute path and its normalized form, built the same
            // way as the document's.
            foreach (var r in references)
                doc.References.Add(new DocumentReference { ReferenceAbsolutePath = Path.Combine(Lib, r), NormalizedPath = PathEx.NormalizePath(Path.Combine(Lib, r)) });
            return doc;
        }

        [SQLiteFact]
        public void WhereUsedAndUniqueReferencesFollowTheReferencesOnceEvenThroughACycle()
        {
            // GetOrCreate makes the database at the new path, and the using block disposes the
            // client.
            using (var client = SWLibraryDbClient.GetOrCreate(NewDbPath()))
            {
                // frame uses bolt twice and plate; plate uses frame back, which closes a cycle.
                var frame = client.AddDocument(Document("frame.sldasm", "1", "bolt.sldprt", "BOLT.SLDPRT", "plate.sldprt"));
                // frame lists bolt twice, once in upper case, and plate lists frame back, so the
                // reference graph has a cycle.
                var plate = client.AddDocument(Document("plate.sldprt", "2", "frame.sldasm", "nut.sldprt"));
                client.AddDocument(Document("bolt.sldprt", "3"));
                client.SaveChanges();

                // WhereUsed returns one id per reference row, so frame's two references to bolt
                // give its id twice.
                Assert.Equal(new[] { frame.Id, frame.Id }, client.WhereUsed("bolt.sldprt"));
                Assert.Equal(new[] { plate.Id }, client.WhereUsed("nut.sldprt"));
                // Unique references collapse bolt.sldprt and BOLT.SLDPRT into one. The name is
                // read from the normalized path and comes out lower case.
                Assert.Equal(new[] { "bolt.sldprt", "plate.sldprt" }, client.GetUniqueReferences(frame.Id).Select(r => Path.GetFileName(r.NormalizedPath)));
                // Across every document, the distinct references are bolt, plate, frame and nut,
                // which makes 4.
                Assert.Equal(4, client.GetUniqueReferences().Count());
                // With true, the walk goes on into plate's references: frame and nut. frame is
                // listed once and the walk stops at the cycle.
                Assert.Equal(new[] { "bolt.sldprt", "plate.sldprt", "frame.sldasm", "nut.sldprt" },
                    client.GetUniqueReferences(frame.Id, true).Select(r => Path.GetFileName(r.NormalizedPath)));
            }
        }

        [SQLiteFact]
        public void DuplicatesAreDocumentsSharingAChecksumOrAFileName()
        {
            using (var client = SWLibraryDbClient.GetOrCreate(NewDbPath()))
            {
                var bolt = client.AddDocument(Document("prt/bolt.sldprt", "a"));
                var copy = client.AddDocument(Document("old/bolt-copy.sldprt", "a"));
                var other = client.AddDocument(Document("old/bolt.sldprt", "b"));
                client.AddDocument(Document("prt/plate.sldprt", "c"));
                // Added by path alone: their file names come from the path, so they are no duplicates.
                client.AddDocument(Path.Combine(Lib, "washer.sldprt"), ".sldprt", "d", false);
                // Added by path, type, checksum and a flag; the returned document is not needed
                // here.
                client.AddDocument(Path.Combine(Lib, "nut.sldprt"), ".sldprt", "e", false);
                client.SaveChanges();

                // bolt and copy share checksum "a". The third tuple item is compared against
                // document ids.
                Assert.Equal(new[] { bolt.Id, copy.Id }, client.GetSameHashFileDuplicates().Select(t => t.Item3).OrderBy(id => id));
                // bolt and other share the name bolt.sldprt in different folders. copy has another
                // name.
                Assert.Equal(new[] { bolt.Id, other.Id }, client.GetSameNameDuplicates().Select(t => t.Item3).OrderBy(id => id));
            }
        }

        [SQLiteFact]
        public void RestoringABackupGivesBackTheRowsOfTheBackupAndAClearRemovesThem()
        {
            var dbPath = NewDbPath();
            // The backup goes beside the database, with the .sql extension.
            var backup = Path.ChangeExtension(dbPath, ".sql");
            string before;
            using (var client = SWLibraryDbClient.GetOrCreate(dbPath))
            {
                var doc = client.AddDocument(Document("frame.sldasm", "1", "bolt.sldprt"));
                doc.Configurations.Add(new Configuration { ConfigurationName = "Default" });
                // A value with an apostrophe has to survive the backup and restore round trip.
                doc.CustomProperties.Add(new CustomProperty { Name = "Owner", Value = "O'Neil" });
                client.AddDocument(Document("bolt.sldprt", "2"));
                client.SaveChanges();
                // The snapshot taken before the backup is what the restore must give back.
                before = Dump(client);

                client.BackupDatabase(backup);
                // Removing the first document and adding nut changes the rows, so an unchanged
                // dump would show the restore did nothing.
                client.RemoveDocuments(client.GetDocuments().Take(1), true);
                client.AddDocument(Document("nut.sldprt", "3"));
                client.SaveChanges();
                Assert.NotEqual(before, Dump(client));
                client.RestoreDatabase(backup);
            }
            // A new client has none of the rows loaded, as after a restart; a clear removes them all and frees no key.
            using (var client = SWLibraryDbClient.GetOrCreate(dbPath))
            {
                // After the restore, frame is 1 and bolt is 2 again, and nut, which was 3, is
                // gone.
                Assert.Equal(before, Dump(client));
                client.ClearDatabase();
                Assert.Equal(0, client.GetCount<CustomProperty>());
                // After the clear, the first new document gets id 3, not 1, so the clear does not
                // reset the key counter.
                Assert.Equal(3, client.AddDocument(Path.Combine(Lib, "nut.sldprt"), ".sldprt", "2", true).Id);
            }
        }

        static string Dump(SWLibraryDbClient client)
        {
            // One line per document, ordered by id, holding its id, path, checksum, and the ids
            // and values of its configurations, custom properties and references. Equal dumps
            // therefore mean the same rows with the same keys.
            return string.Join("\n", client.GetFullDocumentsAsEnumerable().OrderBy(d => d.Id).Select(d =>
                $"{d.Id} {d.Path} {d.CheckSum} [{string.Join(",", d.Configurations.Select(c => c.Id + c.ConfigurationName))}]"
                + $" [{string.Join(",", d.CustomProperties.Select(p => p.Id + p.Name + p.Value))}] [{string.Join(",", d.References.Select(r => r.Id + r.ReferenceAbsolutePath))}]"));
        }
    }
}
