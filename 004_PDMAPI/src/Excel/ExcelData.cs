/*
 * Loads a mapping workbook into memory once and turns its sheets into typed rule lists. The
 * constructor copies the workbook to a temporary file, reads every sheet into a DataSet with the
 * first row as column headers, and deletes the copy. Each Get method then projects one named sheet
 * (REFERENCES, CUSTOM_PROPERTIES, RENAMES, USER_DEF, FOLDER_PERMISSIONS, USER_GROUPS, RENAME_DIR,
 * RENAME_FILE) into an array or map of the nested row classes. The getters only read the shared
 * DataSet, so they can run in any order and repeatedly, and each call builds fresh objects.
 * FolderPermissions also folds its checkbox columns into a RightFlags bit mask.
 */
using ExcelDataReader;
using PDM_API.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;

namespace PDM_API.Excel
{
    public class ExcelData : IDisposable
    {
        #region Excel definition columns

        /// <summary>
        /// One old-to-new file name pair. GetReplaceComponents fills only the two name properties,
        /// so both path properties stay null for objects it returns.
        /// </summary>
        public class ReplaceReference
        {
            public string OldFilename { get; set; }
            public string NewFilename { get; set; }
            public string OldFilnNamePath { get; set; }
            public string NewFilenamePath { get; set; }

            public override string ToString()
            {
                // Readable form for lists and logs, for example "A" and "B" give "A->B".
                return OldFilename + "->" + NewFilename;
            }
        }

        /// <summary>
        /// One row of the CUSTOM_PROPERTIES sheet. The nullable bools stay null when the PART,
        /// ASSEMBLY or DRAWING cell is empty, so "not given" stays distinct from false.
        /// </summary>
        public class CustomPropertyUpdate
        {
            public string Name { get; set; }
            public ApplyAtEnum ApplyAt { get; set; }
            public OperationEnum Operation { get; set; }
            public string P1 { get; set; }
            public bool? Part { get; set; }
            public bool? Assembly { get; set; }
            public bool? Drawing { get; set; }
        }

        /// <summary>
        /// One row of the RENAMES sheet. CheckSuffix and CheckPrefix become false when their cells
        /// are empty, but Active is read without a default.
        /// </summary>
        public class RenameRule
        {
            public string OldName { get; set; }
            public string NewName { get; set; }
            public string Suffix { get; set; }
            public bool CheckSuffix { get; set; }
            public string Prefix { get; set; }
            public bool CheckPrefix { get; set; }
            public bool Active { get; set; }
        }

        /// <summary>
        /// One row of the USER_DEF sheet. The text cells are carried over as read, and Active and
        /// Recreate fall back to false for empty cells.
        /// </summary>
        public class UserDef
        {
            public string Username { get; set; }
            public string Password { get; set; }
            public string HomeFolder { get; set; }
            public bool Active { get; set; }
            public bool Recreate { get; set; }
        }

        /// <summary>
        /// One row of the FOLDER_PERMISSIONS sheet, naming a folder and a user or group, with one
        /// bool per permission column.
        /// </summary>
        public class FolderPermissions
        {
            public string Folder { get; set; }
            public string Username { get; set; }
            public string Groupname { get; set; }
            public bool ActivateComputedBom { get; set; }
            public bool AddOrRenameFile { get; set; }
            public bool AddOrRenameFolder { get; set; }
            public bool AssignFilePermissions { get; set; }
            public bool AssignGroupMembership { get; set; }
            public bool CanOverwriteLatestVersionDuringCheckIn { get; set; }
            public bool CanUpdateTheDesignOfCards { get; set; }
            public bool CheckOutFile { get; set; }
            public bool DeleteFile { get; set; }
            public bool DeleteFolder { get; set; }
            public bool Destroy { get; set; }
            public bool EditFolderCardData { get; set; }
            public bool EditVersionFreeVariableData { get; set; }
            public bool MaySeeFilesBeforeInitialCheckIn { get; set; }
            public bool MoveFile { get; set; }
            public bool MoveFolder { get; set; }
            public bool PermitOrDenyGroupLevelAccessToFiles { get; set; }
            public bool ReadFileContents { get; set; }
            public bool ReadNamedBillOfMaterials { get; set; }
            public bool RecoverFilesFromRecycleBin { get; set; }
            public bool RestoreFileFromColdStorage { get; set; }
            public bool Rollback { get; set; }
            public bool SeeComputedBOM { get; set; }
            public bool SetRevision { get; set; }
            public bool ShareFileToAnotherFolder { get; set; }
            public bool ShowWorkingVersionsOfFiles { get; set; }

            /// <summary>
            /// Adds the bit only when flagSet is true and never clears one, so the result depends
            /// only on which flags are set, not on call order.
            /// </summary>
            private void Set(ref int res, bool flagSet, RightFlags enumValue)
            {
                if (flagSet)
                {
                    res |= (int)enumValue;
                }
            }

            /// <summary>
            /// Packs the permissions that have a RightFlags member into one mask, starting from 0.
            /// AssignFilePermissions, AssignGroupMembership, PermitOrDenyGroupLevelAccessToFiles
            /// and ReadNamedBillOfMaterials have no such member and stay out of the mask. For
            /// example, only ReadFileContents and DeleteFile set gives 0x1 | 0x4 = 0x5, and no
            /// flags set gives 0.
            /// </summary>
            public int GetPdmFlagsState()
            {
                int flags = 0;
                Set(ref flags, ActivateComputedBom, RightFlags.ActivateComputedBom);
                Set(ref flags, AddOrRenameFile, RightFlags.AddOrRenameFile);
                Set(ref flags, AddOrRenameFolder, RightFlags.AddOrRenameFolder);
                Set(ref flags, CanOverwriteLatestVersionDuringCheckIn, RightFlags.CanOverwriteLatestVersionDuringCheckIn);
                Set(ref flags, CanUpdateTheDesignOfCards, RightFlags.CanUpdateTheDesignOfCards);
                Set(ref flags, CheckOutFile, RightFlags.CheckOutFile);
                Set(ref flags, DeleteFile, RightFlags.DeleteFile);
                Set(ref flags, DeleteFolder, RightFlags.DeleteFolder);
                Set(ref flags, Destroy, RightFlags.Destroy);
                Set(ref flags, EditFolderCardData, RightFlags.EditFolderCardData);
                Set(ref flags, EditVersionFreeVariableData, RightFlags.EditVersionFreeVariableData);
                Set(ref flags, MaySeeFilesBeforeInitialCheckIn, RightFlags.MaySeeFilesBeforeInitialCheckIn);
                Set(ref flags, MoveFile, RightFlags.MoveFile);
                Set(ref flags, MoveFolder, RightFlags.MoveFolder);
                Set(ref flags, ReadFileContents, RightFlags.ReadFileContents);
                Set(ref flags, RecoverFilesFromRecycleBin, RightFlags.RecoverFilesFromRecycleBin);
                Set(ref flags, RestoreFileFromColdStorage, RightFlags.RestoreFileFromColdStorage);
                Set(ref flags, Rollback, RightFlags.Rollback);
                Set(ref flags, SeeComputedBOM, RightFlags.SeeComputedBOM);
                Set(ref flags, SetRevision, RightFlags.SetRevision);
                Set(ref flags, ShareFileToAnotherFolder, RightFlags.ShareFileToAnotherFolder);
                Set(ref flags, ShowWorkingVersionsOfFiles, RightFlags.ShowWorkingVersionsOfFiles);
                return flags;
            }
        }

        /// <summary>
        /// One membership pair from the USER_GROUPS sheet, with one row per user and group.
        /// </summary>
        public class UserGroups
        {
            public string Username { get; set; }
            public string Groupname { get; set; }
        }

        /// <summary>
        /// One folder rename row from the RENAME_DIR sheet.
        /// </summary>
        public class RenameDir
        {
            public string PdmDirPath { get; set; }
            public string NewDirName { get; set; }
            public string RenameType { get; set; }

            /// <summary>
            /// Exact, case-sensitive match. "rename", any other value, or null all give false.
            /// </summary>
            public bool IsTrueRename()
            {
                return RenameType == "RENAME";
            }

            /// <summary>
            /// Adds a trailing backslash first, then a leading one. For example, "Projects\A"
            /// becomes "\Projects\A\", and an empty path becomes "\". A null PdmDirPath throws when
            /// EndsWith is called.
            /// </summary>
            public string NormalizedPath
            {
                get
                {
                    string path = PdmDirPath;
                    if (!path.EndsWith("\\"))
                        path += "\\";
                    if (!path.StartsWith("\\"))
                        path = "\\" + path;
                    return path;
                }
            }
        }

        /// <summary>
        /// One file rename row from the RENAME_FILE sheet. GetRenameFiles keys these objects by the
        /// lowercased PdmFilePath.
        /// </summary>
        public class RenameFile
        {
            public string PdmFilePath { get; set; }
            public string NewFileName { get; set; }
            public string RenameType { get; set; }

            public bool IsTrueRename()
            {
                return RenameType == "RENAME";
            }
        }
        #endregion

        /// <summary>
        /// Source workbook path, fixed by the constructor and read again by readMappingFile.
        /// </summary>
        private string _excelPath;
        /// <summary>
        /// Starts as an empty named set and is replaced by the set that readMappingFile reads.
        /// </summary>
        private DataSet _dataSet = new DataSet("GARMELIOMapDataSet");

        public ExcelData(string path)
        {
            _excelPath = path;
            // With ign false, a missing workbook throws here, so a constructed instance always
            // holds data read from the file.
            readMappingFile(false);
        }

        #region Excel processing
        /// <summary>
        /// https://github.com/dotnet/Open-XML-SDK/issues/419#issuecomment-216849057
        /// </summary>
        string[] GetExcelSheetNames(string connectionString)
        {
            // Lists sheets through the OLE DB Tables schema of the workbook named in
            // connectionString, one entry per schema row taken from its TABLE_NAME column.
            System.Data.DataTable dt = null;

            // Create connection to Excel Workbook.
            using (System.Data.OleDb.OleDbConnection con =
                    new System.Data.OleDb.OleDbConnection(connectionString))
            {
                con.Open();

                // Get the list of sheets contained in this Excel Workbook.
                dt = con.GetOleDbSchemaTable(
                        System.Data.OleDb.OleDbSchemaGuid.Tables, null);

                // A null schema table gives null rather than an empty array, so callers must check
                // for null.
                if (dt == null)
                {
                    return null;
                }

                // Sized to the row count, so the loop fills every slot. A workbook with no schema
                // rows gives an empty array.
                string[] excelSheets = new string[dt.Rows.Count];
                int i = 0;

                // Add each sheet name to the array.
                foreach (DataRow row in dt.Rows)
                {
                    excelSheets[i] = row["TABLE_NAME"].ToString();
                    i++;
                }

                // Return array of sheet names.
                return excelSheets;
            }
        }        

        void readMappingFile(bool ign = false)
        {
            // With ign true, a missing file returns silently and leaves _dataSet as it was.
            // Otherwise the missing file is an error.
            if (!File.Exists(_excelPath))
            {
                if (ign)
                    return;
                throw new Exception("Excel mappper file not found!");
            }

            // The reader opens a temporary copy rather than the source path. The .xlsx suffix is
            // appended to the name from GetTempFileName, and Copy overwrites any file already at
            // that name.
            string tmpPath = Path.GetTempFileName() + ".xlsx";
            File.Copy(_excelPath, tmpPath, true);

            // Clears attributes such as read-only that the copy takes from the source, so the
            // File.Delete at the end can remove it.
            File.SetAttributes(tmpPath, FileAttributes.Normal);

            using (var stream = File.Open(tmpPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Reads OpenXml Excel files (2007 format; *.xlsx)
                using (var reader = ExcelReaderFactory.CreateOpenXmlReader(stream))
                {
                    // UseHeaderRow makes each sheet's first row the column names. Each table takes
                    // its sheet's name, which is why the getters look tables up as "REFERENCES",
                    // "USER_DEF" and so on, and read cells by header text.
                    _dataSet = reader.AsDataSet(new ExcelDataSetConfiguration
                    {
                        // Gets or sets a callback to obtain configuration options for a DataTable. 
                        ConfigureDataTable = _ => new ExcelDataTableConfiguration
                        {
                            // Gets or sets a value indicating whether to use a row from the 
                            // data as column names.
                            UseHeaderRow = true,
                        }
                    });

                    if (_dataSet == null)
                        throw new System.NullReferenceException("Failed to read excel data from " + _excelPath);
                }
            }
            // Runs after both using blocks have closed the stream, because the file cannot be
            // deleted while it is still open.
            File.Delete(tmpPath);
        }

        #endregion

        public IEnumerable<ReplaceReference> GetReplaceComponents()
        {
            // Keeps only rows whose ACTIVE cell is true and sorts them by OLD_NAME. ACTIVE is read
            // as a non-nullable bool, so an empty ACTIVE cell throws. If the sheet is absent, the
            // table indexer yields null and AsEnumerable throws; the other getters except
            // GetRenameRules behave the same way.
            var referenceList = _dataSet.Tables["REFERENCES"]
                .AsEnumerable()
                .Where(r => r.Field<bool>("ACTIVE"))
                .OrderBy(r => r.Field<string>("OLD_NAME"))
                .Select(r => new ReplaceReference() { OldFilename = r.Field<string>("OLD_NAME"), NewFilename = r.Field<string>("NEW_NAME") }).ToArray();

            return referenceList;
        }

        public IEnumerable<CustomPropertyUpdate> GetCustomPropertyOp()
        {
            // Returns every row, with no ACTIVE filter. Enum.Parse takes member names
            // case-sensitively, such as "DocumentLevel" or "AddOrReplace", and also accepts
            // numeric text such as "1". Unknown text throws, and an empty APPLY_AT or OPERATION
            // cell gives null, which also throws.
            var customPropertyUpdateList = _dataSet.Tables["CUSTOM_PROPERTIES"]
              .AsEnumerable()
              .Select(r => new CustomPropertyUpdate()
              {
                  Name = r.Field<string>("NAME"),
                  ApplyAt = (ApplyAtEnum)Enum.Parse(typeof(ApplyAtEnum), r.Field<string>("APPLY_AT")),
                  Operation = (OperationEnum)Enum.Parse(typeof(OperationEnum), r.Field<string>("OPERATION")),                  
                  P1 = r.Field<string>("P1"),
                  Part = r.Field<bool?>("PART"),
                  Assembly = r.Field<bool?>("ASSEMBLY"),
                  Drawing = r.Field<bool?>("DRAWING")
              }).ToArray();
            return customPropertyUpdateList;
        }

        public IEnumerable<RenameRule> GetRenameRules()
        {
            // The only getter that tolerates a missing sheet: an absent RENAMES table gives an
            // empty array instead of an exception.
            if (!_dataSet.Tables.Contains("RENAMES"))
                return new RenameRule[0];

            // Inactive rules are returned too, with Active false, so callers must filter on it. An
            // empty ACTIVE cell throws because it is read as a non-nullable bool.
            var renameRuleList = _dataSet.Tables["RENAMES"]
              .AsEnumerable()
              .Select(r => new RenameRule()
              {
                  OldName = r.Field<string>("OLDNAME"),
                  NewName = r.Field<string>("NEWNAME"),
                  Active = r.Field<bool>("ACTIVE"),
                  Suffix = r.Field<string>("SUFFIX"),
                  CheckSuffix = r.Field<bool?>("CHECK_SUFFIX").GetValueOrDefault(),
                  Prefix = r.Field<string>("PREFIX"),
                  CheckPrefix = r.Field<bool?>("CHECK_PREFIX").GetValueOrDefault()
              }).ToArray();
            return renameRuleList;
        }

        public IEnumerable<UserDef> GetUserDefs()
        {
            // Null PASSWORD or HOME_FOLDER cells stay null in the result. Only the two flags get
            // defaults.
            var userDefList = _dataSet.Tables["USER_DEF"]
              .AsEnumerable()
              .Select(r => new UserDef()
              {
                  Username = r.Field<string>("USERNAME"),
                  Password = r.Field<string>("PASSWORD"),
                  HomeFolder = r.Field<string>("HOME_FOLDER"),
                  Active = r.Field<bool?>("ACTIVE").GetValueOrDefault(),
                  Recreate = r.Field<bool?>("RECREATE").GetValueOrDefault()
              }).ToArray();
            return userDefList;
        }

        public IEnumerable<FolderPermissions> GetFolderPermissions()
        {
            // A permission counts only when its cell holds exactly lowercase "x". "X", "yes" or an
            // empty cell all give false. Every permission column must exist in the sheet, or
            // reading that row's field throws.
            var folderPermissionList = _dataSet.Tables["FOLDER_PERMISSIONS"]
              .AsEnumerable()
              .Select(r => new FolderPermissions()
              {
                  Folder = r.Field<string>("FOLDER"),
                  Username = r.Field<string>("USERNAME"),
                  Groupname = r.Field<string>("GROUPNAME"),
                  ActivateComputedBom = r.Field<string>("ActivateComputedBom") == "x",
                  AddOrRenameFile = r.Field<string>("AddOrRenameFile") == "x",
                  AddOrRenameFolder = r.Field<string>("AddOrRenameFolder") == "x",
                  AssignFilePermissions = r.Field<string>("AssignFilePermissions") == "x",
                  AssignGroupMembership = r.Field<string>("AssignGroupMembership") == "x",
                  CanOverwriteLatestVersionDuringCheckIn = r.Field<string>("CanOverwriteLatestVersionDuringCheckIn") == "x",
                  CanUpdateTheDesignOfCards = r.Field<string>("CanUpdateTheDesignOfCards") == "x",
                  CheckOutFile = r.Field<string>("CheckOutFile") == "x",
                  DeleteFile = r.Field<string>("DeleteFile") == "x",
                  DeleteFolder = r.Field<string>("DeleteFolder") == "x",
                  Destroy = r.Field<string>("Destroy") == "x",
                  EditFolderCardData = r.Field<string>("EditFolderCardData") == "x",
                  EditVersionFreeVariableData = r.Field<string>("EditVersionFreeVariableData") == "x",
                  MaySeeFilesBeforeInitialCheckIn = r.Field<string>("MaySeeFilesBeforeInitialCheckIn") == "x",
                  MoveFile = r.Field<string>("MoveFile") == "x",
                  MoveFolder = r.Field<string>("MoveFolder") == "x",
                  PermitOrDenyGroupLevelAccessToFiles = r.Field<string>("PermitOrDenyGroupLevelAccessToFiles") == "x",
                  ReadFileContents = r.Field<string>("ReadFileContents") == "x",
                  ReadNamedBillOfMaterials = r.Field<string>("ReadNamedBillOfMaterials") == "x",
                  RecoverFilesFromRecycleBin = r.Field<string>("RecoverFilesFromRecycleBin") == "x",
                  RestoreFileFromColdStorage = r.Field<string>("RestoreFileFromColdStorage") == "x",
                  Rollback = r.Field<string>("Rollback") == "x",
                  SeeComputedBOM = r.Field<string>("SeeComputedBOM") == "x",
                  SetRevision = r.Field<string>("SetRevision") == "x",
                  ShareFileToAnotherFolder = r.Field<string>("ShareFileToAnotherFolder") == "x",
                  ShowWorkingVersionsOfFiles = r.Field<string>("ShowWorkingVersionsOfFiles") == "x"
              }).ToArray();
            return folderPermissionList;
        }

        public IEnumerable<UserGroups> GetUserGroups()
        {
            // Returns one object per row, so a user in several groups appears once for each group.
            var userGroupList = _dataSet.Tables["USER_GROUPS"]
              .AsEnumerable()
              .Select(r => new UserGroups()
              {
                  Username = r.Field<string>("USERNAME"),
                  Groupname = r.Field<string>("GROUPNAME")
              }).ToArray();
            return userGroupList;
        }

        public IEnumerable<RenameDir> GetRenameDirs()
        {
            // Rows with a null or empty NEW_NAME are skipped, so every returned RenameDir has a
            // target name. PDM_PATH and RENAME_TYPE are not checked.
            var renameDirList = _dataSet.Tables["RENAME_DIR"]
              .AsEnumerable()
              .Where(r => r.Field<string>("NEW_NAME") != null && r.Field<string>("NEW_NAME") != string.Empty)
              .Select(r => new RenameDir()
              {
                  PdmDirPath = r.Field<string>("PDM_PATH"),
                  NewDirName = r.Field<string>("NEW_NAME"),
                  RenameType = r.Field<string>("RENAME_TYPE")
              }).ToArray();
            return renameDirList;
        }

        public Dictionary<string, RenameFile> GetRenameFiles()
        {
            // Keys are lowercased PDM_NAME values, so lookups must lowercase their key too. Two
            // rows whose paths differ only in case, such as "\P\A.txt" and "\p\a.txt", make
            // ToDictionary throw, and so does an empty PDM_NAME.
            var renameFileMap = _dataSet.Tables["RENAME_FILE"]
              .AsEnumerable()
              .Select(r => new RenameFile()
              {
                  PdmFilePath = r.Field<string>("PDM_NAME"),
                  NewFileName = r.Field<string>("NEW_NAME"),
                  RenameType = r.Field<string>("RENAME_TYPE")
              })
              .ToDictionary(r => r.PdmFilePath.ToLower());
            return renameFileMap;
        }

        #region IDisposable Support
        /// <summary>
        /// Has an empty body. The workbook stream is already closed inside readMappingFile, and the
        /// DataSet stays reachable for the getters.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

    }
}
