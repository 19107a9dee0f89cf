/*
 * Finds and creates the folders that hold framing, shop drawing and dimensioning configuration
 * files, and shows the dialog where the user picks that location. ConfigurePath opens one of two
 * dialogs: a repository-backed path view that reads PathConfigurationNew.xml from a user-specific
 * folder named in the app config, or the older ConfigurePaths form bound to the old path settings.
 * CreateNewStyleConfigurationFileLocationXmlIfNotExists moves settings to the new format: when no
 * new-style XML can be read, it builds one from the old PathConfiguration.xml. The path getters
 * form a chain. Each configuration subfolder is joined under GetPathToCommonToolFolder, which
 * hands off to GetFramingToolsMainToolFolder, which falls back to the fixed folder from
 * GetPathToCommonToolFolderNotChanging.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using DallaZo.CommonControls.DTO;
using DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath;
using System.Windows.Media.Imaging;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using System.Windows;
using System.Reflection;
using System.Windows.Media;
using DallaZo.Repository.Repositories.Interfaces;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    public static class ConfigurationRepositoryPathUtils
    {
        /// <summary>
        /// Shows a modal dialog for choosing where configuration files are stored and returns when
        /// it closes. A null formSubtitle falls back to a localized label, and a null formIcon
        /// falls back to an image bundled in this assembly.
        /// </summary>
        public static void ConfigurePath(string formTitle,
            string formSubtitle = null,
            ImageSource formIcon = null,
            bool useNewMenuStyle = false)
        {
            if (formIcon == null)
            {
                formIcon = new BitmapImage(new Uri("pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component/Classes/Assembly/TemplateProject/Resources/FileLocation_16x16.png", UriKind.RelativeOrAbsolute));
            }
            if (useNewMenuStyle)
            {
                var temp = new DallaZo.Wpf.UI.WpfStylesSHack();

                // The config value defaults to empty. In that case no file name is appended, and
                // the repository is built from the empty string instead of an XML path.
                string defaultSettingsRootPath = DallaZo.Utilities.AppDomainUtils.ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsC47.SpecialFolderForUserSpecificFiles", "");
                
                if (!string.IsNullOrEmpty(defaultSettingsRootPath)) 
                { 
                    defaultSettingsRootPath = Path.Combine(defaultSettingsRootPath, "PathConfigurationNew.xml"); 
                } 

                var repository = ConfigPaths.ConstructRepository(defaultSettingsRootPath); 

                var vm = new DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView.ConfigurationPathsViewModel(repository); 

                var view = new DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.View.ConfigurationPathsView(vm, DallaZo.Utilities.AppDomainUtils.ConfigAppDomain.GetHelpUrl(""))
                { 
                          Icon = formIcon, 
                          Title = formTitle, 
                          groupBox1 = { Header = formSubtitle ?? Ac.Mui.Localization.GetString("labelSelectWhereToStoreFramingConfigFiles") } 
                      };

                view.ShowDialog();

                // Returning here stops the old-style form from also opening after the new view
                // closes.
                return;
            }
                // The form's DataContext is the old path settings object, so edits made in the
                // dialog land on that object.
                ConfigurePaths configurePathsForm = new ConfigurePaths(DallaZo.Utilities.AppDomainUtils.ConfigAppDomain.GetHelpUrl(""))
                {
                    Icon = formIcon,
                    DataContext = FramingConfigurationPathConfigUtils.GetPathSettingsOld(),
                    Title = formTitle,
                    groupBox1 = { Header = formSubtitle ?? Ac.Mui.Localization.GetString("labelSelectWhereToStoreFramingConfigFiles") }
                };
                configurePathsForm.ShowDialog();
        }

        /// <summary>
        /// Returns the folder to use as the settings root. If userSpecificSettingsFullPath is
        /// blank, it returns defaultSettingsRootPath unchanged and touches no file. If the
        /// new-style XML can be read, it returns the selected entry's path and creates that
        /// directory. Otherwise it writes a new-style file seeded from the old one, or from
        /// defaultSettingsRootPath.
        /// </summary>
        public static string CreateNewStyleConfigurationFileLocationXmlIfNotExists(string userSpecificSettingsFullPath, string defaultSettingsRootPath)
        {
            if (!string.IsNullOrWhiteSpace(userSpecificSettingsFullPath))
            {
                string xmlFileName = Path.Combine(userSpecificSettingsFullPath, "PathConfigurationNew.xml");

                // A null result, whether the file is missing or cannot be read as ConfigPaths, is
                // what sends control to the migration branch.
                var newStyleConfig = DallaZo.Utilities.AppDomainUtils.ApplicationData.DeserializeXmlFromPath(typeof(ConfigPaths), xmlFileName, false) as ConfigPaths;

                if (newStyleConfig != null)
                {
                    if (newStyleConfig.GetSelected() != null && !Directory.Exists(newStyleConfig.GetSelected().PathText)) { Directory.CreateDirectory(newStyleConfig.GetSelected().PathText); }
                    // A file with no selected entry leaves the caller's defaultSettingsRootPath.
                    defaultSettingsRootPath = newStyleConfig.GetSelected()?.PathText ?? defaultSettingsRootPath;
                }
                else
                {
                    string oldXmlFileName = Path.Combine(userSpecificSettingsFullPath, "PathConfiguration.xml");

                    ConfigurationPathConfig oldpath = DallaZo.Utilities.AppDomainUtils.ApplicationData.DeserializeXmlFromPath(typeof(ConfigurationPathConfig), oldXmlFileName, false) as ConfigurationPathConfig;

                    // When the old file exists, its path replaces the caller's default and becomes
                    // the selected entry below.
                    if (oldpath != null) { oldpath.CreateIfNotExists(); defaultSettingsRootPath = oldpath.GetPath(); }
                    var repository = ConfigPaths.ConstructRepository(xmlFileName);

                    // Index 0 is overwritten next, so Load must return at least one entry even
                    // though the file was not readable above.
                    var oldConfig = repository.Load();

                    oldConfig.Configs[0].PathText = defaultSettingsRootPath;

                    oldConfig.Configs[0].IsSelected = true;

                    if (oldpath != null)
                    {
                        List<string> additionalOldPaths = oldpath.GetAllNotEmptyPaths();
                        // The selected path is removed so it is not listed twice. List.Remove
                        // drops only its first occurrence.
                        additionalOldPaths.Remove(defaultSettingsRootPath);
                        foreach (string item in additionalOldPaths)
                        {
                            // Each entry is inserted at index 1, so the extra paths end up
                            // reversed after the selected entry. For example, old paths [A, B]
                            // give [selected, B, A, ...].
                            oldConfig.Configs.Insert(1, new ConfigPath()
                            {
                                IsSelected = false,
                                PathText = item
                            });
                        }
                    }

                    // This runs before the save, so the selected folder exists whether or not an
                    // old file was found.
                    Directory.CreateDirectory(defaultSettingsRootPath);

                    repository.Save(oldConfig);
                }

            }
            return defaultSettingsRootPath;
        }
        /// <summary>
        /// Returns a base folder that does not depend on the user's path choice, creating it if it
        /// is missing. Truss builds use the application-data tool folder. Other builds use the
        /// common settings folder inside the tool-name folder under roaming AppData.
        /// </summary>
        public static string GetPathToCommonToolFolderNotChanging()
        {
            string mainSettingsFolder;
            if (GLOBAL_PARAMETERS.IsTruss)
            {
                mainSettingsFolder = DallaZo.Utilities.AppDomainUtils.ApplicationData.GetApplicationDataAndToolFolder();
            }
            else
            {
                string localAppDataFolder = DallaZo.Utilities.AppDomainUtils.ApplicationData.GetToolNameFolderName();
                string folderInNameFolder = DallaZo.Utilities.AppDomainUtils.ApplicationData.GetFolderNameInFolder(localAppDataFolder, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                mainSettingsFolder = DallaZo.Utilities.AppDomainUtils.ApplicationData.GetFolderNameInFolder(GLOBAL_STATE.CommonSettingFolderName, folderInNameFolder);
            }
            if (!Directory.Exists(mainSettingsFolder))
            {
                Directory.CreateDirectory(mainSettingsFolder);
            }
            return mainSettingsFolder;
        }
        /// <summary>
        /// Truss builds always use the fixed folder. Otherwise the old path setting is used, and if
        /// none is stored, the fixed folder is written back as that setting. For wood framing, CLT
        /// or smart documentation, the result is replaced by the new-style path plus a subfolder
        /// named in the config.
        /// </summary>
        public static string GetFramingToolsMainToolFolder()
        {
            if (GLOBAL_PARAMETERS.IsTruss)
            {
                return GetPathToCommonToolFolderNotChanging();
            }
            else
            {
                var oldPathSettings = FramingConfigurationPathConfigUtils.GetPathSettingsOld();

                var mainToolFolder = oldPathSettings.GetPath();

                if (mainToolFolder == null)
                {
                    mainToolFolder = GetPathToCommonToolFolderNotChanging();
                    FramingConfigurationPathConfigUtils.SetPath(oldPathSettings, mainToolFolder);
                }

                if (DallaZo.Utilities.AppDomainUtils.ConfigAppDomain.IsWoodFramingCltOrSmartDocumentation())
                {
                    mainToolFolder = FramingConfigurationPathConfigUtils.GetPathSettings();
                    mainToolFolder = System.IO.Path.Combine(mainToolFolder, DallaZo.Utilities.AppDomainUtils.ConfigAppDomain.GetValue("ApplicationData_SubProductC47CLT", ""));
                }

                return mainToolFolder;
            }
        }
        public static string GetPathToFramingConfigurations()
        {
            // Result is <common tool folder>/Framing Configurations/<CONF_PREFIX>.
            return System.IO.Path.Combine(GetPathToFramingConfigurationsMainFolder(), GLOBAL_PARAMETERS.CONF_PREFIX);
        }
        private static string GetPathToFramingConfigurationsMainFolder()
        {

            return Path.Combine(GetPathToCommonToolFolder(), "Framing Configurations");
        }
        public static string GetPathToShopDrawingConfigurationsMainFolder()
        {
            // The folder name appears twice on purpose: the shop drawing tree has an inner folder
            // of the same name, and the dimensioning folder is its sibling.
            return Path.Combine(GetPathToCommonToolFolder(), "Shop Drawing Configurations", "Shop Drawing Configurations", GLOBAL_PARAMETERS.CONF_PREFIX);
        }
        public static string GetPathToFrameDimensioningConfigurationsMainFolder()
        {
            return Path.Combine(GetPathToCommonToolFolder(), "Shop Drawing Configurations", "Dimensioning Configurations", GLOBAL_PARAMETERS.CONF_PREFIX);
        }
        public static string GetPathToCommonToolFolder()
        {
            // Kept as its own entry point so callers do not depend on how the main tool folder is
            // chosen.
            return GetFramingToolsMainToolFolder();
        }
        public static void DeleteDefaultFramingConfigurationsFolder()
        {
            // Recursively deletes the fixed folder, not the user-chosen one. Any exception, such
            // as a missing or in-use folder, is swallowed.
            try { Directory.Delete(GetPathToCommonToolFolderNotChanging(), true); }
            catch { }
        }
    }
}
