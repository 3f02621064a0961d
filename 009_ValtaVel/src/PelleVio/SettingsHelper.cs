/*
 * Adds, reads and migrates per-user application settings, and carries user settings over from an
 * older versioned folder under the publisher folder. AddSetting registers a user-scoped property
 * at run time and saves it. LoadSettings copies each user-scoped value stored on disk into the
 * live settings. TransferOldConfigFilesAndUpgradeSettings uses FindUpgradableSettings to pick the
 * newest folder other than the current one, copies its group folder and user.config into place,
 * then calls Upgrade and Reload. Failures in AddSetting, the transfer and GetDefaultValueAsInt go
 * to ExceptionManager instead of propagating.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Microsoft.VisualBasic.Devices;
using System.Security.Policy;

namespace PelleVio
{
    public static class SettingsHelper
    {
        /// <summary>
        /// Set to false only while Reload runs after an upgrade, and set back to true right after.
        /// </summary>
        static bool _upgradeSettings = true;

        /// <summary>
        /// Used to automatically add settings to a settings object. If setting exists does nothing.
        /// <para>Exmaple:</para>
        /// <para>Add a string object called Status from a Class in any assembly except one that has Status as a setting</para>
        /// <para>AddSetting(AppMain.Default, "Status", typeof(string), "OK");</para>
        /// </summary>
        public static bool AddSetting(ApplicationSettingsBase s, string name, System.Type type, object defaultValue)
        {
            try
            {
                //my assembly name
                var assemblyName = s.GetType().Assembly.GetName().Name;

                //throw exception if assembly name is same as setting name
                if (assemblyName == name) throw new System.Exception("Adding Settings Error - the considered setting name has same name as the assembly");

                // Settings are stored through the provider registered under the settings class's
                // assembly name; if there is none, the ArgumentException lands in the catch below.
                var provider = s.Providers[assemblyName];

                if (provider == null) throw new System.ArgumentException("Failed to obtain provider");

                //check if exists, if yes exits routine return true
                SettingsProperty prop = s.Properties[name];

                // An existing setting is left as it is, type and default included, and still
                // counts as success.
                if (prop != null) return true;

                // create a settings element and store in local config file.
                prop = new SettingsProperty(name);
                prop.PropertyType = type;
                prop.DefaultValue = defaultValue;

                prop.Provider = provider;
                // User scope is what LoadSettings selects on, so a setting added here is included
                // when LoadSettings runs.
                prop.Attributes.Add(typeof(UserScopedSettingAttribute), new UserScopedSettingAttribute());
                prop.Attributes.Add(typeof(RecommendedAsStatusBarPropertyAttribute), new RecommendedAsStatusBarPropertyAttribute());

                //add settings name and default value to property value collection
                s.Properties.Add(prop);

                //save settings to disk
                s.Save();

                //return success
                return true;
            }
            catch (System.Exception ex)
            {
                // Any failure, including the name clash and the missing provider above, returns
                // whatever ExceptionManager.WriteError reports instead of throwing.
                return ExceptionManager.WriteError("ADD_SETTING_ERROR", new ExceptionToClipboad("Add Setting Error", ex));
            }
        }

        /// <summary>
        /// This method returns the setting's settings
        /// </summary>
        public static SettingsProperty GetSetting(ApplicationSettingsBase s, string settingName)
        {
            try
            {
                // The collection gives null for a name it does not hold, and the catch turns any
                // exception from the lookup into null as well.
                return s.Properties[settingName];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// This method is used to read values from a stores setting
        /// <para></para>
        /// <para>Exmaple:</para>
        /// <para>Display "TEST" string from a stored setting named Status</para>
        /// <para>MessageBox.Show((string)AppMain.Default["Status"]);</para>
        /// </summary>
        public static bool LoadSettings(ApplicationSettingsBase s)
        {

            if (s != null)
            {
                // Only user-scoped properties are reloaded; application-scoped ones are not
                // touched here.
                SettingsProperty[] propertyItems = s.Properties.Cast<SettingsProperty>().Where(item => item.Attributes.ContainsKey(typeof(UserScopedSettingAttribute))).ToArray();
                // With no user-scoped property the method returns false, as it does for a null
                // settings object.
                if (propertyItems != null && propertyItems.Length > 0)
                {
                    string oldFolderPrefix = "";
                    {
                        for (int i = 0; i < propertyItems.Length; i++)
                        {
                            SettingsProperty item = propertyItems[i];
                            // MemoryFromDisk puts the value stored on disk into DefaultValue,
                            // which is what is assigned below.
                            LastUserSettingManager.MemoryFromDisk(s, item);
                            // apply translation
                            object currentValue = item.DefaultValue;

                            if (item.PropertyType.FullName == "System.String")
                            {
                                if (!string.IsNullOrEmpty(oldFolderPrefix))
                                {
                                    currentValue = currentValue.ToString().Replace(oldFolderPrefix, "");
                                }
                            }

                            // set new value
                            s[item.Name] = currentValue;
                        }
                        // Returns true once every user-scoped property has been assigned; an
                        // exception from MemoryFromDisk or from the assignment reaches the caller,
                        // since nothing here catches it.
                        return true;
                    }
                }

                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This method is used to upgrade configuration files when a new version of the software is provided.
        /// </summary>
        public static void TransferOldConfigFilesAndUpgradeSettings(ApplicationSettingsBase settings, Action<ApplicationSettingsBase> action = null)
        {
            try
            {

                // A missing or non-string LocalConfigFilePath yields null, and then the method
                // does nothing, not even the callback.
                string configsFilePath = settings.Context["LocalConfigFilePath"] as string;
                if (configsFilePath != null)
                {
                    if (action != null)
                    {
                        // The callback runs before any folder is examined, whether or not an
                        // upgrade follows.
                        action(settings);
                    }
                    DirectoryInfo newCurrentFolderInfo = Directory.GetParent(configsFilePath);
                    if (newCurrentFolderInfo != null)
                    {
                        if (newCurrentFolderInfo.Exists)
                        {
                            // Proceeds only when another versioned folder exists under the
                            // publisher folder; the newest of those by version becomes the source.
                            if (FindUpgradableSettings(newCurrentFolderInfo, out DirectoryInfo matchingPreviousFolderData))
                            {
                                ExceptionManager.Warn("UPGRADE_SETTINGS", new ExceptionToClipboad("Local Setting not found"));
                                if (settings.Providers["LocalFileSettingsProvider"] is LocalFileSettingsProvider localFileSettingsProvider)
                                {
                                    string oldFolderPrefix = null;
                                    // Reflection points the local file provider at the current
                                    // config path and clears its isolated-storage value before
                                    // anything is copied.
                                    settings.Providers["LocalFileSettingsProvider"].GetType().GetProperty("_configFilePath").SetValue(localFileSettingsProvider, configsFilePath);
                                    settings.Providers["LocalFileSettingsProvider"].GetType().GetProperty("_isolatedStorageSettings").SetValue(localFileSettingsProvider, (object)null); // reset
                                    if (settings is System.Configuration.ApplicationSettingsBase)
                                    {
                                        if (settings.Context["GroupName"] is string groupName)
                                        {
                                            // The source is the group's folder inside the older
                                            // version folder. The copy happens only when the
                                            // current version has no such folder yet, so an
                                            // existing group folder in the current version is left
                                            // alone.
                                            DirectoryInfo oldFolderInfo = new DirectoryInfo(Path.Combine(matchingPreviousFolderData.FullName, groupName));
                                            if (oldFolderInfo.Exists)
                                            {
                                                DirectoryInfo newFolderInfo = new DirectoryInfo(Path.Combine(newCurrentFolderInfo.FullName, groupName));
                                                if (newFolderInfo.Exists == false)
                                                {
                                                    //Copy directory
                                                    FileHelper.CopyDirectory(oldFolderInfo, newFolderInfo);
                                                    if (newFolderInfo.Exists)
                                                    {
                                                        //Clean Destination Files
                                                        int projectPrefixLength = newFolderInfo.FullName.Length;
                                                        string oldFileName = oldFolderInfo.Name;
                                                        // Matches are gathered first and deleted afterwards,
                                                        // so the enumeration does not run over folders being
                                                        // removed; reparse points such as junctions are
                                                        // never collected, so they are never deleted.
                                                        var matchingFolder = new List<DirectoryInfo>();
                                                        //Remove old setting files in DESTINATION folder to allow load current settings
                                                        foreach (DirectoryInfo dir in new DirectoryInfo(newFolderInfo.FullName).EnumerateDirectories("*", SearchOption.AllDirectories).Where(dir => (dir.Attributes & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint))
                                                        {
                                                            if (dir.Exists)
                                                            {
                                                                if (dir.Name.Contains(oldFileName))
                                                                {
                                                                    matchingFolder.Add(dir);
                                                                }
                                                            }
                                                        }
                                                        // Folders whose name holds the old folder's name
                                                        // (the group name) are removed.
                                                        matchingFolder.ForEach(dir => { if (dir.Exists) dir.Delete(true); });
                                                        oldFolderPrefix = matchingPreviousFolderData.FullName;
                                                        if (oldFolderPrefix != null)
                                                        {
                                                            string oldFileName2 = System.IO.Path.Combine(oldFolderPrefix, settings.Context["GroupName"] as string);
                                                            FileInfo oldFileInfo = new FileInfo(System.IO.Path.Combine(oldFileName2, "user.config"));
                                                            // The destination path is the folder part of
                                                            // UserConfigFilePath.
                                                            string newFileName = System.IO.Path.GetDirectoryName((settings.Context["UserConfigFilePath"] as string) ?? "");
                                                            FileInfo newFile = new FileInfo(newFileName);

                                                            // The copy runs only when no file exists at the
                                                            // destination path, and CopyTo with overwrite false
                                                            // throws rather than replace an existing file.
                                                            if (newFile.Exists == false)
                                                            {
                                                                if (newFile.Directory.Exists == false)
                                                                {
                                                                    newFile.Directory.Create();
                                                                }
                                                                if (oldFileInfo.CopyTo(newFileName, false) != null)
                                                                {
                                                                    // Upgrade pulls the values from the previous
                                                                    // version's settings, and Reload then refreshes the
                                                                    // in-memory values from disk.
                                                                    settings.Upgrade();
                                                                    // reload settings after upgrade
                                                                    _upgradeSettings = false;
                                                                    settings.Reload();
                                                                    _upgradeSettings = true;
                                                                    InformationManager.Warn("UPGRADE_SETTINGS");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors anywhere in the transfer are logged and swallowed, so the caller never
                // receives an exception from this method.
                ExceptionManager.WriteError("TRANSFER_SETTINGS", new ExceptionToClipboad("Problem while transfering setting", ex));
            }

        }

        /// <summary>
        /// Returns the subfolder of the publisher folder with the highest major.minor version in
        /// its name, or null when none is above 0.0. Example: folders 1.2, 1.10 and 2.0 give 2.0,
        /// and 1.10 ranks above 1.2 because its minor part is 10. A name that lacks two numeric,
        /// dot-separated leading parts makes the parse throw.
        /// </summary>
        static DirectoryInfo FindLastVersionData()
        {
            DirectoryInfo matchingDir = null;
            // Starting at 0.0 with a strict comparison means a folder named 0.0 is never chosen,
            // and among equal versions the first one enumerated wins.
            Version greaterDirVersion = new System.Version(0, 0);
            (from dir in FileHelper.GetPublisherFolderInfo().EnumerateDirectories()
             let dirname = dir.Name.Split('.')
             select new FENDETOTuple<DirectoryInfo, FENDETOTuple<DirectoryInfo, Version>>(dir, new FENDETOTuple<DirectoryInfo, Version>(dir, new Version(Convert.ToInt32(dirname[0]), Convert.ToInt32(dirname[1]))))).ForEach(_ =>
             {
                 if (_.Element2.Element2 > greaterDirVersion)
                 {
                     greaterDirVersion = _.Element2.Element2;
                     matchingDir = _.Element1;
                 }
             });
            return matchingDir;
        }

        /// <summary>
        /// Sorts the publisher folder's subfolders newest first by the major.minor in their names,
        /// drops the one whose full path equals parent ignoring case, and returns the first that is
        /// left. Example: folders 1.0, 1.1 and 2.0 with parent 2.0 yield 1.1; with only 2.0 present
        /// the result is false and matchingDir is null. Parts after the minor number are ignored,
        /// so 1.1.3 and 1.1.5 count as equal.
        /// </summary>
        static bool FindUpgradableSettings(DirectoryInfo parent, out DirectoryInfo matchingDir)
        {
            var dirs = (from dir in FileHelper.GetPublisherFolderInfo().EnumerateDirectories()
                        let dirname = dir.Name.Split('.')
                        select new FENDETOTuple<DirectoryInfo, FENDETOTuple<DirectoryInfo, Version>>(dir, new FENDETOTuple<DirectoryInfo, Version>(dir, new Version(Convert.ToInt32(dirname[0]), Convert.ToInt32(dirname[1]))))).OrderByDescending(_ => _.Element2.Element2).Select(_ => _.Element1).ToList();
            if (dirs.Count > 0)
            {
                dirs.RemoveAll(dir => string.Equals(dir.FullName, parent.FullName, StringComparison.OrdinalIgnoreCase));
                if (dirs.Count > 0)
                {
                    matchingDir = dirs[0];
                    return true;
                }
            }
            matchingDir = default;
            return false;
        }


        /// <summary>
        /// Acts only when folderPrefix exists and no .config file is found anywhere beneath it. It
        /// then lists the publisher folder's top-level subfolders and stops at the first whose name
        /// differs from folderPrefix's last segment. It returns nothing.
        /// </summary>
        public static void ValidateConfigExists(string folderPrefix)
        {
            // validate a setting file exists
            if (Directory.Exists(folderPrefix))
            {
                if (Directory.GetFiles(folderPrefix, "*.config", SearchOption.AllDirectories).Length == 0)
                {
                    DirectoryInfo tempDir = null;
                    tempDir = FileHelper.GetPublisherFolderInfo();
                    string[] folder = Directory.GetDirectories(tempDir.FullName, "*", SearchOption.TopDirectoryOnly);
                    DirectoryInfo dirInfo = new DirectoryInfo(folderPrefix);
                    foreach (string path in folder)
                    {
                        string folderchk = Path.GetFileName(path);
                        if (folderchk != dirInfo.Name)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the setting's current value, not its DefaultValue, and parses it with the current
        /// culture. Example: "8080" gives 8080, while null, "abc" or an unknown name is logged and
        /// gives 54321.
        /// </summary>
        public static int GetDefaultValueAsInt(ApplicationSettingsBase applicationSettingsBase, string propertyName)
        {
            try
            {
                return int.Parse(Convert.ToString(applicationSettingsBase[propertyName]));
            }
            catch (Exception ex)
            {
                ExceptionManager.WriteError("DEFAULT_VALUE_AS_INT", new ExceptionToClipboad("Cannot get default value as int, use 54321 instead", ex));
            }
            return 54321;
        }
    }
}
