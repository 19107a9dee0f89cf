using DallaZo.Common.UI;
using DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView;
using System.Windows;

namespace DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.View
{
    /// <summary>
    /// The older form of the configuration paths window: a fixed choice of eight locations, the
    /// personal one first and then the company ones, each a row of the same view model.
    /// </summary>
    public partial class ConfigurePathsView : Window
    {
        private const int LocationCount = 8;

        public ConfigurePathsView(ConfigurationPathsViewModel viewModel, string helpUrl)
        {
            // Missing rows are added empty, so that every location of the window has one.
            while (viewModel.ConfigNew.PathViewModels.Count < LocationCount)
            {
                viewModel.AddNewLine.Execute(null);
            }
            DataContext = viewModel;
            viewModel.Close += result => Close();
            InitializeComponent();
            WindowHelpCommand.SetWindowHelpCommand(this, helpUrl);
        }
    }
}
