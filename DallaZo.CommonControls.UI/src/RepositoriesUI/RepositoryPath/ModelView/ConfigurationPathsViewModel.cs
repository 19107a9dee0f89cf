/*
 * Backs a WPF dialog that edits a list of repository folder rows. The rows are loaded through an
 * IRepository<ConfigPaths>, wrapped in ConfigNew, and edited through the add, remove and browse
 * commands; remove and browse take the row's Uid as their parameter. Saving copies every row back
 * into the shared _paths object, writes it through the same repository, publishes a folder under
 * the selected row to the app domain, and asks the view to close. The save command stays disabled
 * until a selected row names an existing folder.
 */
using System;
using System.Windows.Input;
using DallaZo.Revit.WPFStyles.Base;
using DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.Persistance;
using DallaZo.CommonControls.DTO;
using DallaZo.Utilities.AppDomainUtils;
using System.Windows;
using DallaZo.Repository.Repositories.Interfaces;
using System.IO;
using System.Linq;

namespace DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView
{
    public class ConfigurationPathsViewModel : ViewModelBaseWithUIValidation
    {
        /// <summary>
        /// Kept from construction so that save writes to the same store the rows were loaded from.
        /// </summary>
        IRepository<ConfigPaths> _configPathsRepository;

        #region Persistance

        public ConfigurationPathConfigVMNew ConfigNew
        {
            get =>_configNew;
            set => SetProperty(ref _configNew, value);
        }
        private ConfigurationPathConfigVMNew _configNew;
        public RelayCommandWithRS AddNewLine { get; private set; }
        public RelayCommandWithRS RemoveLine { get; private set; }
        public ICommand SaveCommandNew { get; private set; }
        public RelayCommandWithRS BrowseLine { get; private set; }
        private BrowseForRvtFile _browseForRvtFile;


        #endregion

        public ConfigurationPathsViewModel()
        {
            // Without an injected repository, the store is the XML settings file located by
            // ApplicationData.GetFileName.
            var settingProvider = ConfigPaths.ConstructRepository(ApplicationData.GetFileName("TemplateProjectPathSettingsNew.xml", false));
            _paths = settingProvider.Load();
            ConfigNew = new ConfigurationPathConfigVMNew(_paths);
            _configPathsRepository = settingProvider;
            Init();

        }

        public ConfigurationPathsViewModel(IRepository<ConfigPaths> configPathsRepository)
        {
            _paths = configPathsRepository.Load();
            ConfigNew = new ConfigurationPathConfigVMNew(_paths);
            _configPathsRepository = configPathsRepository;
            Init();
        }

        /// <summary>
        /// The rows' folders are browsed for by the Revit project kept there.
        /// </summary>
        public ConfigurationPathsViewModel(IRepository<ConfigPaths> configPathsRepository, BrowseForRvtFile browseForRvtFile)
            : this(configPathsRepository)
        {
            // Left null by the other constructors, which keeps the browse command disabled.
            _browseForRvtFile = browseForRvtFile;
        }

        void Init()
        {
            AddNewLine = new RelayCommandWithRS(ExecuteAddCommand, CanExecuteAddCommand);
            RemoveLine = new RelayCommandWithRS(ExecuteRemoveCommand, CanExecuteRemoveCommand);
            SaveCommandNew = new RelayCommandWithRS(ExecuteSaveCommand, CanExecuteSaveCommand);
            BrowseLine = new RelayCommandWithRS(ExecuteBrowseCommand, CanExecuteBrowseCommand);

        }

        private bool CanExecuteAddCommand(object obj)
        {
            return true;
        }
        private void ExecuteAddCommand(object obj)
        {
            // Caps the list at 22 rows; adding to a full list shows a message and changes nothing.
            if (ConfigNew.PathViewModels.Count == 22)
            {
                MessageBox.Show("Maximum amount reached");
                return;
            }
            // New rows are unselected, of the Shared type, with an empty path and a fresh Uid that
            // remove and browse later match on.
            ConfigNew.PathViewModels.Add(new PathViewModel(PathType.Shared, Guid.NewGuid(), false, ""));
        }


        private bool CanExecuteRemoveCommand(object obj)
        {
            return true;
        }

        private void ExecuteRemoveCommand(object rowUid)
        {
            // The parameter may be any object whose ToString gives Guid text; other text makes
            // Guid.Parse throw, while a well-formed but unknown Uid is ignored.
            Guid uid = Guid.Parse(rowUid.ToString());

            var path = ConfigNew.PathViewModels.FirstOrDefault(x => x.Uid == uid);

            if (path == null)
                return;

            ConfigNew.PathViewModels.Remove(path);
        }

        private bool CanExecuteBrowseCommand(object obj)
        {
            return _browseForRvtFile != null;
        }

        private void ExecuteBrowseCommand(object rowUid)
        {
            // The parameter is the row's Uid, as for the remove button; a cancelled browse leaves
            // the row as it was.
            var path = ConfigNew.PathViewModels.FirstOrDefault(x => x.Uid == Guid.Parse(rowUid.ToString()));
            string folder = path == null ? null : _browseForRvtFile.Browse(path.PathText);
            if (folder != null)
            {
                path.PathText = folder;
            }
        }

        /// <summary>
        /// Only the first row that is selected and has a non-null path decides: save is enabled
        /// when that path is non-empty and an existing directory. Example: rows [unselected 'C:\A',
        /// selected 'C:\Missing'] give false when C:\Missing does not exist, and with no such row
        /// the result is also false.
        /// </summary>
        private bool CanExecuteSaveCommand(object obj)
        {
            foreach (PathViewModel pm in ConfigNew.PathViewModels)
            {
                if (pm.IsSelected && pm.PathText != null)
                {
                    if (pm.PathText == null || pm.PathText == string.Empty)
                    {
                        return false;
                    }

                    if (!Directory.Exists(pm.PathText))
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Its initializer runs before the constructor body, so the loaded object replaces this
        /// empty one; save then rebuilds its Configs list.
        /// </summary>
        ConfigPaths _paths = new ConfigPaths();

        private void ExecuteSaveCommand(object obj)
        {
            // Replacing the list rather than merging makes the saved rows exactly the rows on
            // screen, in display order, including unselected and empty ones.
            _paths.Configs = new System.Collections.Generic.List<ConfigPath>();

            foreach (PathViewModel pm in ConfigNew.PathViewModels)
            {
                ConfigPath path = new ConfigPath()
                {
                    PathText = pm.PathText,
                    IsSelected = pm.IsSelected,
                    Type = pm.Type,
                    Uid = pm.Uid
                };

                _paths.Configs.Add(path);

            }

            _configPathsRepository.Save(_paths);

            //load path to App Domain
            ConfigPath selectedPath = _paths.GetSelected();

            // A blank selected path publishes nothing. Example: a selected 'C:\Proj' sets the
            // app-domain value to 'C:\Proj\Tool Settings'.
            if (selectedPath != null && !string.IsNullOrWhiteSpace(selectedPath.PathText))
            {
                string folderPath = Path.Combine(selectedPath.PathText, "Tool Settings");
                ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.SpecialFolderForUserSpecificFiles.Window", folderPath);
            }

            // Runs only after the save, so the dialog closes with a true result once the data is
            // stored.
            CloseView(true);
        }
    }
}
