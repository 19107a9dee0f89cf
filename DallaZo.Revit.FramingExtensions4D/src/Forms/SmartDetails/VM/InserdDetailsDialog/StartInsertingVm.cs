using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Revit.WPFStyles.Base;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.InserdDetailsDialog
{
    /// <summary>
    /// How many of the selected hosts are of one category.
    /// </summary>
    public class CatageoryNameAndElementCount
    {
        public CatageoryNameAndElementCount(string categoryName, int elementCount)
        {
            CategoryName = categoryName;
            ElementCount = elementCount;
        }

        public string CategoryName { get; set; }

        public int ElementCount { get; set; }
    }

    /// <summary>
    /// What the insert dialog tells of the selected hosts: how many, of which categories, and the
    /// category details are inserted on.
    /// </summary>
    public class SelectedElementsInfo
    {
        public int TotalCount { get; set; }

        public string CurrentCategory { get; set; }

        public List<CatageoryNameAndElementCount> SelectedCategories { get; set; } = new List<CatageoryNameAndElementCount>();

        public int EmptyMarkCount { get; set; }
    }

    /// <summary>
    /// The groups of the category folder's configurations and the configurations of the group
    /// chosen; configurations in no group are in the not-assigned group.
    /// </summary>
    public class GroupsAndConfigurationsVm : ViewModelBase
    {
        private ConfigurationGroupItem _currentGroup;

        public GroupsAndConfigurationsVm(SettingsConfigurationRepository configurationsRepository, ConfigurationGroupItem currentGroup, string usageGroup)
        {
            ConfigurationsRepository = configurationsRepository;
            Groups = configurationsRepository.Configurations.Select(x => x.Item.ConfigurationGroupName)
                .Where(x => !string.IsNullOrEmpty(x)).Distinct().Select(x => new ConfigurationGroupItem(x, x)).ToList();
            Groups.Insert(0, ConfigurationGroupItem.GetNotAssignedItem());
            _currentGroup = currentGroup
                ?? Groups.FirstOrDefault(x => x.Name == usageGroup)
                ?? Groups.FirstOrDefault(x => x.Name == configurationsRepository.DefaultConfigInfo.GroupName)
                ?? Groups[0];
        }

        public SettingsConfigurationRepository ConfigurationsRepository { get; }

        public List<ConfigurationGroupItem> Groups { get; }

        public ConfigurationGroupItem CurrentGroup
        {
            get => _currentGroup;
            set
            {
                if (SetProperty(ref _currentGroup, value))
                {
                    OnPropertyChanged(nameof(AvailableConfigurations));
                }
            }
        }

        public IEnumerable<SmartDetailsConfiguration> AvailableConfigurations =>
            ConfigurationsRepository.Configurations.Select(x => x.Item)
                .Where(x => CurrentGroup.IsValidConfigurationGroup() ? x.ConfigurationGroupName == CurrentGroup.Name : string.IsNullOrEmpty(x.ConfigurationGroupName));

        public string SelectedConfigurationName { get; set; }
    }

    /// <summary>
    /// The insert dialog's view model: the selected hosts, and the configurations of their
    /// category's folder to insert details by.
    /// </summary>
    public class StartInsertingVm : ViewModelBase
    {
        private int _validCount;
        private bool _showWarnings;

        public StartInsertingVm(bool isInsert, Document doc, string configurationsPath, string configurationsRootPath, ConfigurationGroupItem currentGroup, string usageGroup)
        {
            GroupsAndConfigurations = new GroupsAndConfigurationsVm(new SettingsConfigurationRepository(configurationsPath, doc), currentGroup, usageGroup);
        }

        public SelectedElementsInfo SelectedInfo { get; } = new SelectedElementsInfo();

        public GroupsAndConfigurationsVm GroupsAndConfigurations { get; }

        /// <summary>
        /// The hosts of the category details are inserted on.
        /// </summary>
        public int ValidCount
        {
            get => _validCount;
            set => SetProperty(ref _validCount, value);
        }

        /// <summary>
        /// The chosen configuration names a detail type the document lacks.
        /// </summary>
        public bool ShowWarnings
        {
            get => _showWarnings;
            set => SetProperty(ref _showWarnings, value);
        }
    }
}
