/*
 * Wraps one Entity Framework context over a SQLite file and gives the rest of the program every
 * database operation it needs for model and drawing documents. There are generic queries, document
 * lookups by id, path, file name, checksum or custom property, and a walk over the references
 * between documents. A backup writes the schema and rows as a SQL script with an MD5 sidecar file,
 * and a restore empties the catalog and replays such a script. The add, update and remove methods
 * only stage changes in the shared context; nothing is written until SaveChanges runs, or a method
 * is called with saveAfter set to true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using SystemEx;
using SWLibraryDatabase.Models;


namespace SWLibraryDatabase

{
    /// <summary>
    /// This class is a DB client that use to generate and check documents. There are two types of documents, model (*.SLDPRT, *.SLDASM) and drawing (*.SLDDRW) documents.
    /// </summary>
    public class SWLibraryDbClient : IDisposable
    {
        /// <summary>
        /// The single context that every method reads and stages changes in. GetOrCreate's object
        /// initializer runs after the parameterless constructor, so the context that constructor
        /// made is replaced by the one from AppDbContext.GetOrCreate. Dispose sets this to null, so
        /// any use of the client after Dispose throws NullReferenceException.
        /// </summary>
        private AppDbContext _db;

        /// <inheritdoc />
        public SWLibraryDbClient()
        {
            _db = new AppDbContext();
        }

        /// <inheritdoc />
        public SWLibraryDbClient(string dbPath, bool initialize = true)
        {
            _db = new AppDbContext(dbPath, initialize);
        }

        /// <summary>
        /// Receives rows of sqlite_master through SqlQuery, which maps result columns to properties
        /// by name. That is why the properties are lower case and match the selected columns sql,
        /// tbl_name and type.
        /// </summary>
        public class MasterRow
        {
            private string _sql;
            public string type { get; set; }
            public string tbl_name { get; set; }

            public string sql
            {
                get => _sql;
                // Turns LF line breaks into CRLF, and leaves a null sql column as null.
                // BackupDatabase later strips both characters, so the backup script does not
                // depend on this conversion.
                set => _sql = value?.Replace("\n", "\r\n");
            }
        }

        /// <summary>
        /// The filter is translated to SQL, so the count runs in the database without loading any
        /// rows.
        /// </summary>
        public int GetCount<T>(Expression<Func<T, bool>> filter = null) where T : class
        {
            IQueryable<T> query = _db.Set<T>();
            if (filter != null)
            {
                query = query.Where(filter);
            }

            return query.Count();
        }

        public void Modify<T>(T t) where T : class
        {
            // Marks every scalar property as changed, attaching a detached entity first, so the
            // next SaveChanges writes the whole row.
            _db.Entry(t).State = EntityState.Modified;
        }

        /// <summary>
        /// includeProperties is a comma-separated list of navigation paths. For example,
        /// "Features,References" adds two Include calls, and empty entries such as the one in
        /// "A,,B" are dropped.
        /// </summary>
        public IEnumerable<T> GetAll<T>(Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, string includeProperties = null,
            bool noTracking = false)
            where T : class
        {
            IQueryable<T> query = _db.Set<T>();
            if (filter != null)
            {
                query = query.Where(filter);
            }

            if (includeProperties != null)
            {
                foreach (var includeProperty in includeProperties.Split
                    (new[] {','}, StringSplitOptions.RemoveEmptyEntries))
                {
                    query = query.Include(includeProperty);
                }
            }

            // When orderBy is given, the result is returned here, before the noTracking step, so
            // ordered results are always tracked.
            if (orderBy != null)
            {
                return orderBy(query).ToList();
            }

            if (noTracking)
            {
                query = query.AsNoTracking();
            }

            return query.ToList();
        }

        /// <summary>
        /// Returns null when no entity matches. Includes are parsed the same way as in GetAll.
        /// </summary>
        public T GetFirstOrDefault<T>(Expression<Func<T, bool>> filter = null, string includeProperties = null)
            where T : class
        {
            IQueryable<T> query = _db.Set<T>();
            if (filter != null)
            {
                query = query.Where(filter);
            }

            if (includeProperties != null)
            {
                foreach (var includeProperty in includeProperties.Split
                    (new[] {','}, StringSplitOptions.RemoveEmptyEntries))
                {
                    query = query.Include(includeProperty);
                }
            }

            return query.FirstOrDefault();
        }

        /// <summary>
        /// Backs up the current database tables and data into a *.sql file
        /// This function preserves the column datatypes, unlike System.Data.Entity.Core.Objects.ObjectContext.ExecuteStoreCommand("backup to 'dbpath'") 
        /// </summary>
        public void BackupDatabase(string backupFile, bool exportSchema = true, bool exportData = true, bool insertNewSyntax = true)
        {
            // With the new syntax, the rows of a table are joined into one multi-row INSERT
            // separated by commas. Otherwise each row ends with ';' as its own statement. For two
            // rows (1,'a') and (2,'b'), the new syntax writes "INSERT INTO `T` VALUES (1,'a'),"
            // and then " (2,'b');". The old syntax writes two full INSERT statements.
            char FieldSeperator = insertNewSyntax ? ',' : ';';
            // The false argument overwrites any existing file at backupFile.
            using (var writer = new StreamWriter(backupFile, false))
            {
                // Wrapping the whole script in one transaction lets RestoreDatabase apply it as a
                // single unit, and SQLite inserts far faster inside one transaction.
                writer.WriteLine("BEGIN TRANSACTION;"); //http://www.sqlite.org/faq.html#q19

                // The raw query is deferred and runs again each time it is enumerated. The schema
                // pass and the second pass for other objects therefore both read sqlite_master
                // afresh.
                var sqliteMasters = _db.Database.SqlQuery<MasterRow>("SELECT sql,tbl_name,type FROM sqlite_master;");
                //Dump Schema
                foreach (var masterRow in sqliteMasters)
                {
                    // Indexes, triggers and views are written in the second pass, after all table
                    // data.
                    if (masterRow.type != "table") continue;
                    // sqlite_sequence and sqlite_stat1 are internal tables that SQLite maintains
                    // itself, and a script cannot create them with CREATE TABLE.
                    if (masterRow.tbl_name == "sqlite_sequence") continue;
                    if (masterRow.tbl_name == "sqlite_stat1") continue;
                    if (exportSchema)
                    {
                        // Dropping first makes the restored table replace an existing one instead
                        // of mixing old rows with the inserted ones.
                        writer.WriteLine("DROP TABLE IF EXISTS `" + masterRow.tbl_name + "`;");
                        var tableSchema = masterRow.sql.Replace("CREATE TABLE", "CREATE TABLE IF NOT EXISTS");
                        // Each statement is put on one line so the script holds one statement per
                        // line.
                        tableSchema = tableSchema.Replace("\r", "");
                        tableSchema = tableSchema.Replace("\n", "");
                        writer.WriteLine("{0};", tableSchema);
                    }

                    //Table Data

                    if (!exportData) continue;
                    using (var cmd = _db.Database.Connection.CreateCommand())
                    {
                        // A backtick inside a table name is doubled so the quoted identifier stays
                        // intact.
                        cmd.CommandText = "SELECT * from `" + masterRow.tbl_name.Replace("`", "``") + "`;";

                        var rowCount = 0;
                        using (var it = cmd.ExecuteReader())
                        {
                            while (it.Read())
                            {
                                var numberOfColumns = it.FieldCount;
                                if (rowCount > 0)
                                    writer.WriteLine("){0}", FieldSeperator);

                                // With the new syntax only the first row gets the INSERT header.
                                // Later rows continue the same statement with " (".
                                if (!insertNewSyntax || rowCount == 0)
                                    writer.Write("INSERT INTO `{0}` VALUES (", masterRow.tbl_name);
                                else
                                    writer.Write(" (");
                                for (var j = 0;
                                    j < numberOfColumns;
                                    j++)
                                {
                                    // A database NULL is written as the literal NULL whatever the
                                    // column type is.
                                    if (!it.IsDBNull(j))
                                    {
                                        // The declared column type is only used in the exception
                                        // message for unsupported types.
                                        var dbDataTypeName = it.GetDataTypeName(j);
                                        var fieldType = it.GetFieldType(j);
                                        if (fieldType == typeof(string))
                                        {
                                            // Single quotes are doubled, the SQL escape, so the
                                            // text it's is written as 'it''s'.
                                            var escapedString = it.GetString(j).Replace("'", "''");
                                            writer.Write("'{0}'", escapedString);
                                        }
                                        else if (fieldType == typeof(byte[]))
                                        {
                                            // Blobs are written as SQL hex literals, two lowercase
                                            // digits per byte. The bytes 0x0A and 0xFF become
                                            // X'0aff'.
                                            var data = it.GetValue(j) as byte[];
                                            writer.Write("X'");
                                            foreach (var b in data)
                                                writer.Write("{0:x2}", b);
                                            writer.Write("'");
                                        }
                                        else if (fieldType == typeof(double) || fieldType == typeof(float))
                                        {
                                            // Invariant culture keeps '.' as the decimal
                                            // separator, so 2.5 is written as 2.5 and not as 2,5
                                            // under a comma-decimal locale. Infinite values are
                                            // written as the text 'Inf'.
                                            var doubleValue = it.GetDouble(j);
                                            if (double.IsInfinity(doubleValue))
                                                writer.Write("'Inf'");
                                            else
                                                writer.Write(doubleValue.ToString(CultureInfo.InvariantCulture));
                                        }
                                        else if (fieldType == typeof(int) || fieldType == typeof(long))
                                            writer.Write("{0}", it.GetValue(j));
                                        else
                                            throw new NotSupportedException("Unsupported type " + dbDataTypeName);
                                    }
                                    else
                                        writer.Write("NULL");

                                    // A comma separates the columns, with none after the last one.
                                    if (j != numberOfColumns - 1)
                                        writer.Write(",");
                                }
                                rowCount++;
                            }
                            // Closes the last row of the table. A table with no rows produces no
                            // INSERT at all.
                            if (rowCount > 0)
                                writer.WriteLine(");");
                        }
                    }
                }
                //Dump other schemas (indecies, triggers, views etc)
                if (exportSchema)
                {
                    // Running this pass after all tables and rows means that, when the script
                    // replays, the tables exist before the indexes, triggers and views that refer
                    // to them. The restored INSERTs also run before any trigger exists.
                    foreach (var masterRow in sqliteMasters)
                    {
                        if (masterRow.type == "table") continue;
                        // Indexes that SQLite creates automatically for PRIMARY KEY or UNIQUE
                        // constraints have no sql text, and the CREATE TABLE statement recreates
                        // them.
                        if (string.IsNullOrEmpty(masterRow.sql)) continue;
                        var tableSchema = masterRow.sql;
                        tableSchema = tableSchema.Replace("\r", "");
                        tableSchema = tableSchema.Replace("\n", "");
                        writer.WriteLine("{0};", tableSchema);
                    }
                }
                writer.WriteLine("COMMIT;"); //End Transcation

            }

            // The checksum is computed after the script writer is closed, so it covers the
            // finished file. It is stored next to the script with the extension changed, so
            // backup.sql gets backup.md5.
            using (var writer = new StreamWriter(Path.ChangeExtension(backupFile, ".md5"), false))
                writer.WriteLine(SystemEx.Cryptography.MD5ChecksumString(backupFile));
        }

        /// <summary>
        /// This function restores the current database to a previous date. 
        /// *.sql files should be provided to restore to somewhere in the past
        /// </summary>
        /// <param name="backupFile"></param>
        public void RestoreDatabase(string backupFile)
        {
            // The restore checks only that the file exists. It does not read the .md5 file that
            // BackupDatabase writes.
            if (!File.Exists(backupFile))
                throw new FileNotFoundException(backupFile + " does not exist!");
            // The connection is opened only if needed and is left open afterwards.
            if (_db.Database.Connection.State != ConnectionState.Open)
                _db.Database.Connection.Open();
            using (DbCommand cmd = _db.Database.Connection.CreateCommand())
            {
                // Deleting from sqlite_master with writable_schema switched on drops every table,
                // index and trigger at once, without DROP statements. VACUUM then rebuilds the
                // file without those pages. View rows are not in the deleted types.
                var sql =
                    @"PRAGMA writable_schema = 1; 
delete from sqlite_master where type in ('table', 'index', 'trigger'); 
PRAGMA writable_schema = 0;
VACUUM;
PRAGMA INTEGRITY_CHECK;";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                // The whole backup script is sent as one command text, and System.Data.SQLite runs
                // each statement in it in turn. The script's own BEGIN and COMMIT make the replay
                // one transaction.
                cmd.CommandText = File.ReadAllText(backupFile);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds the client around AppDbContext.GetOrCreate, so the context comes from that
        /// factory instead of the constructors.
        /// </summary>
        public static SWLibraryDbClient GetOrCreate(string sqliteFilePath)
        {
            AppDbContext _db = AppDbContext.GetOrCreate(sqliteFilePath);
            return new SWLibraryDbClient {_db = _db};
        }

        /// <summary>
        /// Verify *.SLDPRT, *.SLDASM, *.SLDDRW
        /// First calculate the hash (example: MD5 hex) then check 
        /// </summary>
        /// <param name="absolutePath"></param>
        /// <returns>Returns True/False regarding the validity of the file</returns>
        public bool IsValidChecksum(string absolutePath)
        {
            // A missing file is reported as invalid instead of raising an exception.
            if (!File.Exists(absolutePath))
                return false;
            var p = Path.GetDirectoryName(Path.GetFullPath(GetDbPath()));
            absolutePath = Path.GetFullPath(absolutePath);
            // The file is valid when any stored document has the same content hash, whatever its
            // path. A copy of a registered file in another folder therefore also passes.
            var checksum = SystemEx.Cryptography.MD5ChecksumString(absolutePath);
            return _db.Documents.FirstOrDefault(d => d.CheckSum == checksum) != null;
        }

        public bool ChecksumDocumentExists(string checksum, string relativePath)
        {
            // Unlike IsValidChecksum, this needs both the checksum and the stored Path to match.
            return _db.Documents.Any(d => d.CheckSum == checksum && d.Path == relativePath);
        }

        public string GetDbPath()
        {
            // Parses the context's connection string and returns its Data Source value.
            var b = new SQLiteConnectionStringBuilder(_db.Database.Connection
                .ConnectionString);
            return b.DataSource; //relative path with respect to current folder
        }

        public IEnumerable<DocumentReference> GetReferencesAsEnumerable()
        {
            // Returns the DbSet typed as IEnumerable. LINQ applied to the result by callers runs
            // in memory, after every reference row has been loaded.
            return _db.DocumentReferences;
        }

        public IEnumerable<DocumentReference> GetUniqueReferences()
        {
            // For each NormalizedPath, keeps only the reference with the smallest Id. If rows 3
            // and 7 share a path, only row 3 is returned. This runs as one SQL query because it is
            // built on the DbSet.
            return _db.DocumentReferences.Where(r =>
                !_db.DocumentReferences.Any(r2 =>
                    r2.NormalizedPath == r.NormalizedPath && r2.Id < r.Id));
        }

        public List<DocumentReference> GetUniqueReferences(int parentDocumentId, bool recursive = false, HashSet<int> followed = null)
        {
            // Because GetReferencesAsEnumerable returns IEnumerable, this filter runs in memory
            // after the whole reference table is read.
            var refs = this
                .GetReferencesAsEnumerable()
                .Where(r => r.DocumentId ==
                            parentDocumentId)
                .ToList();
            // Applies the same smallest-Id rule within this parent's references only. Two children
            // may still each return the same path, so the recursive result can contain one path
            // more than once.
            refs = refs
                .Where(r => !refs.Any(r2 =>
                    r2.NormalizedPath == r.NormalizedPath && r2.Id < r.Id)).ToList();

            if (!recursive)
                return refs;
            // Copies the direct references, which are returned first. The descendants of each
            // child are appended after them, in depth-first order.
            var res = refs.ToList();
            // Each document is followed once, so references that form a cycle end the recursion.
            followed = followed ?? new HashSet<int> { parentDocumentId };
            foreach (var r in refs)
            {
                // References whose path matches no stored document stay in the result but are not
                // followed further.
                var doc = GetDocumentByAbsoluteFilePath2(r.NormalizedPath);
                if (doc == null || !followed.Add(doc.Id)) continue; //document no longer in db or not avaliable
                var r2 = GetUniqueReferences(doc.Id, true, followed);
                res.AddRange(r2);
            }

            return res;
        }

        public IEnumerable<SWDocument> GetDocumentsOnlyAsEnumerable()
        {
            // Untracked and without navigation properties loaded. Edits to these entities are not
            // saved unless they are attached, for example through UpdateDocument.
            return _db.Documents.AsNoTracking();
        }

        public IEnumerable<SWDocument> GetFullDocumentsAsEnumerable()
        {
            // Eager-loads configurations with their custom properties, the document's own custom
            // properties, features with their parameters, and references, all untracked.
            return _db.Documents.AsNoTracking()
                .Include(c => c.Configurations.Select(s => s.CustomProperties))
                .Include(c => c.CustomProperties)
                .Include(c => c.Features)
                .Include(c => c.Features.Select(f => f.Parameters))
                .Include(c => c.References);
        }

        public int GetDocumentsCount()
        {
            return _db.Documents.Count();
        }

        public List<SWDocument> GetDocuments()
        {
            return _db.Documents.ToList();
        }

        public SWDocument GetDocumentById(int id)
        {
            // Returns null when no document has that id.
            return _db.Documents.Where(d => d.Id == id).FirstOrDefault();
        }

        public Parameter GetParameterById(int id)
        {
            // Find returns an entity already tracked by the context without querying, and returns
            // null when the id does not exist.
            return _db.Parameters.Find(id);
        }

        public SWDocument GetDocumentByAbsoluteFilePath(string filePath)
        {
            // Compares the raw stored Path, ignoring case.
            return _db.Documents.FirstOrDefault(d => d.Path.ToLower() == filePath.ToLower());
        }
        public SWDocument GetDocumentByAbsoluteFilePath2(string filePath)
        {
            // The input is normalized the same way AddDocument fills NormalizedPath, so both sides
            // of the comparison are in the same form.
            var normPath = PathEx.NormalizePath(filePath);
            return _db.Documents.FirstOrDefault(d => d.NormalizedPath == normPath);
        }

        public IEnumerable<SWDocument> GetDocumentsByCustomProperty(string customPropertyName, bool throwEx)
        {
            // A document matches if it has a property with this exact name at document level or in
            // any of its configurations. Both property collections are eager-loaded.
            return _db.Documents.Include("CustomProperties").Include("Configurations.CustomProperties")
                        .Where(d => d.CustomProperties.Any(cp => cp.Name == customPropertyName) || d.Configurations.Any(c => c.CustomProperties.Any(cp => cp.Name == customPropertyName))).ToList();
        }
        /// <summary>
        /// Gets document from database, If not found returns null
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="throwEx"></param>
        /// <returns></returns>
        public SWDocument GetDocumentByFileName(string filename, bool throwEx)
        {
            // A case-insensitive suffix match, so "bolt.sldprt" matches both "C:\lib\bolt.sldprt"
            // and "C:\lib\hexbolt.sldprt". Each Any, Count and First below runs the query again.
            var res = _db.Documents.Where(d => d.Path.ToLower().EndsWith(filename.ToLower()));
            // With no match and throwEx false, the method goes on, the second query also finds
            // nothing, and null is returned.
            if (!res.Any() && throwEx)
                throw new Exception("Cannot find " + filename + " by path in database!");

            if (res.Count() != 1)
            {
                // Prefixing the backslash keeps only whole file names. In the example above,
                // "\bolt.sldprt" no longer matches hexbolt.sldprt.
                var path = '\\' + filename;
                //Get all files with smaller than path char count
                //check the count of files that ends with the smaller than path characters that is an exact match with path as well
                //this is to validate there is only one file in db that end with path (the exact filename)
                res = _db.Documents.Where(d => d.Path.ToLower().EndsWith(path.ToLower()));
                // Two documents with the same file name in different folders end here, giving null
                // or an exception.
                if (res.Count() != 1)
                {
                    if (throwEx)
                        throw new Exception("Get document by file name returned none or multiple results for " + filename);
                    return null;
                }
            }

            return res.First();
        }

        /// <summary>
        /// Enumerates where the documents are used.
        /// * Note: This function returns decent results. However in some cases it does not and thet should be addressed.
        /// </summary>
        /// <param name="filename">The filename of the document to find where it is used in.</param>
        /// <returns>An IEnumerable of Document IDs that reference to the 'filename' </returns>
        public IEnumerable<int> WhereUsed(string filename)
        {
            // Matches the referenced path by plain suffix, so references to hexbolt.sldprt also
            // count for "bolt.sldprt". A document that references the file twice appears twice in
            // the result.
            return _db.DocumentReferences.Include("Document")
                .Where(dr => dr.ReferenceAbsolutePath.ToLower().EndsWith(filename.ToLower())).Select(s => s.DocumentId).ToList();
        }

        public PartFeature[] GetDocumentFeatures(int id)
        {
            // Joining to Documents and filtering on the document id gives that document's
            // features. The result is an empty array when the id does not exist.
            return
                _db.Documents.Join(_db.PartFeatures, d => d.Id, f => f.DocumentId, (d, f) => new {d, f})
                    .Where(h => h.d.Id == id)
                    .Select(h => h.f)
                .ToArray();
        }

        public Configuration[] GetDocumentConfigurations(int id)
        {
            return
                _db.Documents.Join(_db.Configurations, d => d.Id, c => c.DocumentId, (d, c) => new {d, c})
                    .Where(h => h.d.Id == id)
                    .Select(h => h.c)
                .ToArray();
        }

        public ParameterValue[] GetConfigurationParameterValues(int id)
        {
            // Returns the parameter values of one configuration, and an empty array when it has
            // none or the id is unknown.
            return
                _db.Configurations.Join(_db.ParameterValues, c => c.Id, pv => pv.ConfigurationId,
                    (c, pv) => new {c, pv})
                    .Where(h => h.c.Id == id)
                    .Select(h => h.pv)
                .ToArray();
        }

        public PartFeature[] GetFeaturesByType(int docId, string featureType)
        {
            // The feature type must match exactly, including case as stored.
            return _db.Documents.Join(_db.PartFeatures, d => d.Id, f => f.DocumentId, (d, f) => new {d, f})
                .Where(h => h.d.Id == docId && h.f.Type == featureType)
                .Select(h => h.f)
                .ToArray();
        }

        public PartFeature GetFlattenFeature(int docId)
        {
            // Returns null both when the document has no FlatPattern feature and when it has more
            // than one.
            var flatFeatures = GetFeaturesByType(docId, "FlatPattern");
            if (flatFeatures.Count() == 1)
                return flatFeatures.First();
            else
                return null;
        }


        /// <summary>
        ///Removes the given documents by tracking their dependencies.
        /// </summary>
        /// <param name="docs"></param>
        /// <param name="saveAfter"></param>
        public void RemoveDocuments(IEnumerable<SWDocument> docs, bool saveAfter)
        {
            // The documents must be tracked by this client's context, or Remove fails. Documents
            // from the AsNoTracking methods above are not tracked.
            foreach (var d in docs)
            {
                // The discarded reads only matter for their side effect. Where these navigation
                // properties lazy-load, touching them brings the related rows into the context
                // before the document is removed, so the change tracker knows about them.
                foreach (var f in d.Features)
                {
                    _ = f.Children;
                    _ = f.Parents;
                    _ = f.Parameters;
                }

                foreach (var c in d.Configurations)
                {
                    _ = c.ParameterValues;
                }

                foreach (var r in d.References)
                {
                    _ = r.ReferenceAbsolutePath;
                }

                _db.Documents.Remove(d);
            }

            if (saveAfter)
                _db.SaveChanges();
        }


        public void ClearDatabase()
        {
            // Each RemoveRange first loads every row of that set into memory. The single
            // SaveChanges then deletes them row by row in one transaction, and also commits any
            // other pending changes.
            _db.Documents.RemoveRange(_db.Documents);
            _db.PartFeatures.RemoveRange(_db.PartFeatures);
            _db.Parameters.RemoveRange(_db.Parameters);
            _db.DocumentReferences.RemoveRange(_db.DocumentReferences);
            _db.Configurations.RemoveRange(_db.Configurations);
            _db.ParameterValues.RemoveRange(_db.ParameterValues);
            _db.Set<CustomProperty>().RemoveRange(_db.Set<CustomProperty>());
            _db.SaveChanges();
            return;
        }


        public PartFeature AddPartFeature(string featureName, bool saveAfter)
        {
            // The feature is created without a document link. The returned instance is the one
            // that was added, and it stays pending until SaveChanges when saveAfter is false.
            var p = new PartFeature {FeatureName = featureName, Parameters = new List<Parameter>()};
            p = _db.PartFeatures.Add(p);
            if (saveAfter)
                _db.SaveChanges();
            return p;
        }

        public void RemoveConfiguration(string configurationName, bool saveAfter)
        {
            // Removes every configuration with this name across all documents. Only the
            // configuration rows are marked; RemoveDocumentConfigurations also deletes their
            // parameter values.
            _db.Configurations.RemoveRange(_db.Configurations.Where(c => c.ConfigurationName == configurationName));
            if (saveAfter)
                _db.SaveChanges();
        }

        public Configuration AddConfiguration(string configurationName, bool saveAfter)
        {
            // Like AddPartFeature, the configuration is not linked to any document here.
            var c = new Configuration {ConfigurationName = configurationName};
            c = _db.Configurations.Add(c);
            if (saveAfter)
                _db.SaveChanges();
            return c;
        }

        public SWDocument AddDocument(SWDocument doc)
        {
            // Only staged. The document is written on the next SaveChanges.
            return _db.Documents.Add(doc);
        }

        public List<Tuple<string, string, int>> GetSameHashFileDuplicates()
        {
            // hasFileName, filename, id
            List<Tuple<string, string, int>> duplicates = new List<Tuple<string, string, int>>();
            // The first query finds the checksums held by more than one document. The second loads
            // those documents, with the list sent as a Contains filter. With checksums A, A and B,
            // the two A documents are returned as (checksum, normalized path, id) tuples.
            var duplicatedCheckSums = _db.Documents.GroupBy(d => d.CheckSum).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
            var dups = _db.Documents.Where(d => duplicatedCheckSums.Contains(d.CheckSum)).ToList();
            if (dups.Count == 0)
                return duplicates;

            dups.ForEach(d => duplicates.Add(new Tuple<string, string, int>(d.CheckSum, d.NormalizedPath, d.Id)));
            return duplicates;
        }

        public List<Tuple<string, string, int>> GetSameNameDuplicates()
        {
            // hasFileName, filename, id
            List<Tuple<string, string, int>> duplicates = new List<Tuple<string, string, int>>();
            // The same two-step search as for hashes, grouped by the stored FileName, which
            // AddDocument takes from the normalized path.
            var duplicatedNames = _db.Documents.GroupBy(d => d.FileName).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
            var dups = _db.Documents.Where(d => duplicatedNames.Contains(d.FileName)).ToList();
            if (dups.Count == 0)
                return duplicates;

            dups.ForEach(d => duplicates.Add(new Tuple<string, string, int>(d.FileName, d.NormalizedPath, d.Id)));
            return duplicates;
        }

        public void UpdateDocument(SWDocument doc)
        {
            // Attaching and then marking Modified writes every scalar column on save. Attach fails
            // if another instance with the same key is already tracked.
            _db.Documents.Attach(doc);
            _db.Entry(doc).State = EntityState.Modified;
        }

        public void AddParameterValues(IEnumerable<ParameterValue> vs)
        {
            foreach (var v in vs)
            {
                // Setting the state to Added attaches each value as a new row.
                _db.Entry(v).State = EntityState.Added;
            }
        }

        public void UpdateParameterValues(IEnumerable<ParameterValue> vs)
        {
            foreach (var v in vs)
            {
                _db.ParameterValues.Attach(v);
                _db.Entry(v).State = EntityState.Modified;
            }
        }

        public void UpdateDocumentConfigurations(SWDocument doc, IEnumerable<Configuration> cs)
        {
            foreach (var c in cs)
            {
                // Each configuration is attached and marked Modified. The doc argument is not used
                // here.
                _db.Configurations.Attach(c);
                _db.Entry(c).State = EntityState.Modified;
            }
        }
        public void AddDocumentConfigurations(SWDocument doc, IEnumerable<Configuration> cs)
        {
            foreach (var c in cs)
            {
                // Adds the configuration to the document's collection, which must not be null, and
                // marks it Added so it is inserted on save.
                doc.Configurations.Add(c);
                _db.Entry(c).State = EntityState.Added;
            }
        }
        public void RemoveDocumentConfigurations(SWDocument doc, IEnumerable<Configuration> cs)
        {
            foreach (var c in cs)
            {
                // The configuration is marked Deleted, and its parameter values are marked Deleted
                // too, so none are left behind. GetConfigurationParameterValues queries the
                // database for each configuration.
                _db.Entry(c).State = EntityState.Deleted;
                foreach (var p in GetConfigurationParameterValues(c.Id))
                {

                    _db.Entry(p).State = EntityState.Deleted;
                }
                doc.Configurations.Remove(c);
            }
        }

        public SWDocument AddDocument(string docPath, string type, string checksum, bool saveAfter)
        {
            // Dir and FileName both come from the normalized path, so the lookups by normalized
            // path and the file-name duplicate search see the same form. If the normalized path
            // were c:\lib\bolt.sldprt, Dir would be c:\lib and FileName bolt.sldprt. Path keeps
            // the path exactly as given.
            SWDocument doc = new SWDocument()
            {
                Path = docPath,
                NormalizedPath = PathEx.NormalizePath(docPath),
                Dir = Path.GetDirectoryName(PathEx.NormalizePath(docPath)),
                FileName = Path.GetFileName(PathEx.NormalizePath(docPath)),
                Type = type,
                CheckSum = checksum
            };
            doc = this._db.Documents.Add(doc);
            if (saveAfter)
                this._db.SaveChanges();
            return doc;
        }

        public int SaveChanges()
        {
            // Writes all staged changes and returns the number of state entries written.
            return _db.SaveChanges();
        }

        public void Dispose()
        {
            _db.Dispose();
            // Setting the field to null makes any later call on this client throw instead of using
            // a disposed context.
            _db = null;
        }
    }
}
