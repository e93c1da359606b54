/*
 * Applies rename rules from a workbook to a PDM vault in two ways. Rules that are not a true
 * rename are written straight into the Projects and Documents tables over SQL, while true renames
 * go through the vault API. Each SQL pass reads rows, queues one update per match, then runs them
 * all in one transaction after the reader is closed.
 */
using PDM_API.Excel;
using PDM_API.Options;
using SW_API;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace PDM_API
{
    public class RenameManagement
    {
        private readonly PdmOptions _opts;
        private readonly ExcelData _excelData;

        /// <summary>
        /// Loads the workbook at ExcelConfigPath; file logging starts only when Log is on and a log
        /// path is given.
        /// </summary>
        public RenameManagement(PdmOptions opts)
        {
            _opts = opts;
            _excelData = new ExcelData(opts.ExcelConfigPath);
            if (_opts.Log && !string.IsNullOrEmpty(_opts.LogPath))
            {
                SWLogger.InitFileLogging(_opts.LogPath);
            }
        }

        /// <summary>
        /// Renames each folder named by a true-rename rule; other rules are left to
        /// FixDirectoryNameCase. Folders missing from the vault are skipped, and a failure is
        /// logged before the loop moves on.
        /// </summary>
        public void RenameDirectories(PdmVault vault)
        {
            var renameDirs = _excelData.GetRenameDirs();

            SWLogger.Debug("Renaming dirs...");
            foreach (var renameDir in renameDirs)
            {
                try
                {
                    if (!renameDir.IsTrueRename())
                    {
                        continue;
                    }

                    // Rule paths are relative to the vault root, e.g. Projects\A under root
                    // C:\Vault gives C:\Vault\Projects\A.
                    var folderLocalPath = Path.Combine(vault.RootFolderLocalPath, renameDir.PdmDirPath);
                    var folder = vault.GetFolder(folderLocalPath);
                    if (folder == null)
                    {
                        continue;
                    }
                    SWLogger.Debug($"Renaming from : {renameDir.PdmDirPath} to {renameDir.NewDirName}");
                    folder.RenameTo(renameDir.NewDirName);
                }
                catch (Exception ex)
                {
                    SWLogger.Error(ex.Message);
                    SWLogger.Error(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Sets Projects.Name for each non-deleted row whose Path equals a rule's NormalizedPath
        /// ignoring case, with rows read newest ID first. Rows with no Path are skipped, and when
        /// several rules match, the first in the list wins.
        /// </summary>
        void FixDirectoryNameCase(PdmVault vault)
        {
            var renameDirs = _excelData.GetRenameDirs();

            using (var sqlConnection = new SqlConnection(_opts.SqlServerConnectionString))
            {
                sqlConnection.Open();
                var sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "select ProjectId, Name, Path from Projects where Deleted=0 order by ProjectID desc";

                var sqlCommands = new List<SqlCommand>();
                using (var sqlReader = sqlCommand.ExecuteReader())
                {
                    while (sqlReader.Read())
                    {
                        var projectId = sqlReader.GetInt32(0);
                        var name = sqlReader.GetString(1);
                        var path = !sqlReader.IsDBNull(2) ? sqlReader.GetString(2) : null;

                        if (path != null)
                        {
                            var renameDir = renameDirs.FirstOrDefault(f => f.NormalizedPath.ToLower() == path.ToLower());
                            if (renameDir != null)
                            {
                                // True renames are left to RenameDirectories.
                                if (renameDir.IsTrueRename())
                                {
                                    SWLogger.Debug($"Skipping invalid rules on {renameDir.PdmDirPath} to {renameDir.NewDirName}");
                                    continue;
                                }

                                var updateCommand = sqlConnection.CreateCommand();
                                updateCommand.CommandText = "update Projects set Name=@name where ProjectID=@id";
                                // A null new name is written as an empty string.
                                updateCommand.Parameters.AddWithValue("@name", renameDir.NewDirName ?? string.Empty);
                                updateCommand.Parameters.AddWithValue("@id", projectId);
                                sqlCommands.Add(updateCommand);
                            }
                        }
                    }
                }

                // Run only after the reader is disposed, since they share the connection.
                ExecuteCommands(sqlCommands, sqlConnection);
            }
        }

        /// <summary>
        /// Runs every command in one transaction; if any throws, Commit is not reached and
        /// disposing the transaction rolls all of them back. An empty list commits an empty
        /// transaction.
        /// </summary>
        private void ExecuteCommands(List<SqlCommand> sqlCommands, SqlConnection sqlConnection)
        {
            using (var transaction = sqlConnection.BeginTransaction())
            {
                foreach (var c in sqlCommands)
                {
                    c.Transaction = transaction;
                    var parameters = string.Join(", ", c.Parameters.Cast<SqlParameter>().Select(p => $"{p.ParameterName}={p.Value}"));
                    SWLogger.Debug($"Executing command: {c.CommandText} ({parameters})");
                    c.ExecuteNonQuery();
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Searches the whole vault for each true-rename rule's PdmFilePath and renames every hit,
        /// so several files matching the same path are all renamed. Errors are logged per rule.
        /// </summary>
        public void RenameFiles(PdmVault vault)
        {
            var renameFiles = _excelData.GetRenameFiles();
            SWLogger.Debug("Renaming files...");
            foreach (var renameFile in renameFiles)
            {
                try
                {
                    if (!renameFile.Value.IsTrueRename())
                    {
                        continue;
                    }

                    var results = vault.SearchFiles(vault.RootFolderLocalPath, new[] { renameFile.Value.PdmFilePath });
                    foreach (var result in results)
                    {
                        var fileObject = vault.GetFileByID(result.Key);
                        SWLogger.Debug($"Renaming from : {result.Value} to {renameFile.Value.NewFileName}");
                        fileObject.Rename(renameFile.Value.NewFileName);
                    }
                }
                catch (Exception ex)
                {
                    SWLogger.Error(ex.Message);
                    SWLogger.Error(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Sets Documents.Filename for each non-deleted row whose lowercased name is a key of the
        /// rename dictionary, so matches depend on those keys being lowercase. True renames are
        /// skipped here and left to RenameFiles.
        /// </summary>
        void FixFilenameCase(PdmVault vault)
        {
            var renameDirs = _excelData.GetRenameFiles();

            using (var sqlConnection = new SqlConnection(_opts.SqlServerConnectionString))
            {
                sqlConnection.Open();
                var sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "select DocumentId, Filename from Documents where Deleted=0";

                var sqlCommands = new List<SqlCommand>();
                using (var sqlReader = sqlCommand.ExecuteReader())
                {
                    while (sqlReader.Read())
                    {
                        // One dot per row read, as progress.
                        Console.Write(".");
                        var documentId = sqlReader.GetInt32(0);
                        var filename = sqlReader.GetString(1);
                        if (renameDirs.TryGetValue(filename.ToLower(), out var renameFile))
                        {
                            if (renameFile.IsTrueRename())
                            {
                                SWLogger.Debug($"Skipping invalid rules on {renameFile.PdmFilePath} to {renameFile.NewFileName}");
                                continue;
                            }
                            var updateCommand = sqlConnection.CreateCommand();
                            updateCommand.CommandText = "update Documents set Filename=@filename where DocumentID=@id";
                            updateCommand.Parameters.AddWithValue("@filename", renameFile.NewFileName ?? string.Empty);
                            updateCommand.Parameters.AddWithValue("@id", documentId);
                            sqlCommands.Add(updateCommand);
                        }
                    }
                }

                ExecuteCommands(sqlCommands, sqlConnection);
            }
        }

        /// <summary>
        /// Logs in, then runs the two SQL case passes before the two API rename passes.
        /// </summary>
        public void Execute()
        {
            var vault = new PdmVault();
            vault.LoginIfNeeded(_opts.VaultName);
            SWLogger.Debug("Fixing directories character case...");
            FixDirectoryNameCase(vault);
            SWLogger.Debug("Fixing files character case...");
            FixFilenameCase(vault);
            SWLogger.Debug("Renaming directories...");
            RenameDirectories(vault);
            SWLogger.Debug("Renaming files...");
            RenameFiles(vault);
        }
    }
}
