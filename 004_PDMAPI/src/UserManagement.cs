/*
 * Imports users, folder permissions and group membership from a workbook into a PDM vault, in
 * three passes that each read one part of it. Active users get a home folder, created if missing,
 * plus an optional readme that is added and checked in. A user already in the vault is kept unless
 * marked for recreation, which deletes and re-adds it. Permissions are then set per folder, and
 * last each group gets its listed users in one call. Users and groups named in the later passes
 * must already exist, because they are looked up without a check.
 */
using PDM_API.Enums;
using PDM_API.Excel;
using PDM_API.Options;
using SW_API;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static PDM_API.Excel.ExcelData;

namespace PDM_API
{
    public class UserManagement
    {
        private readonly UserManagementOptions _opts;
        private readonly ExcelData _excelData;

        /// <summary>
        /// Loads the user workbook; file logging starts only when Log is on and a log path is
        /// given.
        /// </summary>
        public UserManagement(UserManagementOptions opts)
        {
            _opts = opts;
            _excelData = new ExcelData(opts.InputExcelPath);
            if (_opts.Log && !string.IsNullOrEmpty(_opts.LogPath))
            {
                SWLogger.InitFileLogging(_opts.LogPath);
            }
        }

        public void Execute()
        {
            var vault = new PdmVault();
            vault.LoginIfNeeded(_opts.VaultName);

            var userDefs = _excelData.GetUserDefs();
            foreach (var userDef in userDefs)
            {
                SWLogger.Debug("Processing: " + userDef.Username);
                // Inactive users are skipped entirely, home folder included.
                if (userDef.Active)
                {
                    if (!string.IsNullOrEmpty(userDef.HomeFolder))
                    {
                        var localFolderPath = Path.Combine(vault.RootFolderLocalPath, userDef.HomeFolder);
                        var folder = vault.GetFolder(localFolderPath);
                        if (folder == null)
                        {
                            vault.AddFolder(localFolderPath);
                            SWLogger.Info("Home folder added to pdm: " + localFolderPath);
                            // Re-read after adding, so folder is not null for AddFile below.
                            folder = vault.GetFolder(localFolderPath);
                        }

                        // File.Exists is false for a null or empty path, so without a readme
                        // option this step is skipped.
                        if (File.Exists(_opts.InputUserReadmePath))
                        {
                            var filePath = Path.Combine(localFolderPath, Path.GetFileName(_opts.InputUserReadmePath));
                            // The readme is added only when no file of that name is already in the
                            // home folder.
                            if (vault.GetFileByPath(filePath) == null)
                            {
                                vault.AddFile(folder, _opts.InputUserReadmePath).CheckIn(
                                    "Auto checking by swtools.", false, false, false, false);
                                SWLogger.Info("checked in " + filePath + " to user " + userDef.Username);
                            }
                        }
                    }

                    var pdmUser = vault.GetUser(userDef.Username);
                    if (pdmUser != null)
                    {
                        // An existing user is left as is unless Recreate is set.
                        if (!userDef.Recreate)
                            continue;

                        vault.DeleteUser(userDef.Username);
                        pdmUser = null;
                    }

                    if (pdmUser == null)
                    {
                        vault.AddUser(userDef.Username, userDef.Password);
                        SWLogger.Info("New user added to pdm: " + userDef.Username);
                        continue;
                    }
                }
            }

            var folderPermissions = _excelData.GetFolderPermissions();
            foreach (var folderPermission in folderPermissions)
            {
                var localFolderPath = Path.Combine(vault.RootFolderLocalPath, folderPermission.Folder);
                var folder = vault.GetFolder(localFolderPath);
                if (folder == null)
                {
                    // Throws out of Execute, so later permission rows and the group pass do not
                    // run.
                    throw new Exception("Cannot set permission on non existing folder: " + localFolderPath);
                }

                if (!string.IsNullOrEmpty(folderPermission.Username))
                {
                    var flagsInt = folderPermission.GetPdmFlagsState();
                    var user = vault.GetUser(folderPermission.Username);
                    vault.SetUserFolderPermission(folder.ID, user.ID, (RightFlags)flagsInt);
                    SWLogger.Info("Permissions set for user " + folderPermission.Username + " on folder " + localFolderPath);
                }

                // A row may name both a user and a group, and each gets the same flags.
                if (!string.IsNullOrEmpty(folderPermission.Groupname))
                {
                    var pdmGroup = vault.GetGroup(folderPermission.Groupname);
                    var flagsInt = folderPermission.GetPdmFlagsState();
                    vault.SetGroupFolderPermissions(folder.ID, pdmGroup.ID, (RightFlags)flagsInt);
                    SWLogger.Info("Permissions set for group " + folderPermission.Groupname + " on folder " + localFolderPath);
                }
            }

            var userGroups = _excelData.GetUserGroups();
            // One AddUsers call per group name, e.g. three rows for group A give one call with
            // three user IDs.
            foreach (var userGroupsInGroup in userGroups.GroupBy(g => g.Groupname))
            {
                var pdmGroup = vault.GetGroup(userGroupsInGroup.Key);
                var userIds = new List<int>();
                foreach (var userGroupInGroup in userGroupsInGroup)
                {
                    var user = vault.GetUser(userGroupInGroup.Username);
                    userIds.Add(user.ID);
                    SWLogger.Info("Assigning user " + userGroupInGroup.Username + " on to group " + pdmGroup.Name);
                }

                pdmGroup.AddUsers(userIds);
                SWLogger.Info("All users successfully assigned to group " + userGroupsInGroup.Key + "!");
            }
        }
    }
}
