/*
 * Hosts the path view model in a window: the constructor sets it as DataContext, wires the close
 * handshake in both directions and binds the window's layout settings to a file. The Loaded
 * handler and the view model's Close subscription are detached after use.
 */
using DallaZo.Common.UI;
using DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView;
using DallaZo.Revit.WPFStyles.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.View
{
    /// <summary>
    /// Interaction logic for ConfigurationPathsView.xaml
    /// </summary>
    public partial class ConfigurationPathsView : Window
    {
        public string HelpURl = "http://www.tools-help.example/help/";

        public ConfigurationPathsView(ConfigurationPathsViewModel viewModel,string helpUrl)
        {
            DataContext = viewModel;
            // A blank helpUrl keeps the default help address.
            if(!string.IsNullOrWhiteSpace(helpUrl))
            {
                HelpURl = helpUrl;
            }

            // Handlers are attached before InitializeComponent, so they are in place before the
            // window can load.
            Closing += ViewClosing;
            Loaded += ConfigurationPathsView_Loaded;
            viewModel.Close += CloseView;
            InitializeComponent();
            
            var xmlFileName = "ConfigurePathsWindowSettingsNew.xml";    
            ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(this, xmlFileName);
            WindowHelpCommand.SetWindowHelpCommand(this, HelpURl);
        }

        void ConfigurationPathsView_Loaded(object sender, RoutedEventArgs e)
        {
            ((ConfigurationPathsViewModel)DataContext).ViewLoaded();
            // Detaching makes ViewLoaded run only for the first Loaded event.
            Loaded -= ConfigurationPathsView_Loaded;
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            ViewModelBaseWithUIValidation viewModel = (ViewModelBaseWithUIValidation)DataContext;
            // When the view model refuses to close, cancelling keeps the window open with its
            // edits.
            if(!viewModel.CanClose(null))
            {
                e.Cancel = true;
                return;
            }
            // Detached before CloseView so this window's CloseView handler, which would call Close
            // again, is no longer reached through the Close event.
            viewModel.Close -= CloseView;
            viewModel.CloseView(true);
        }

        private void CloseView(bool dialogResult)
        {
            // Setting DialogResult only works for a window opened with ShowDialog; Close then
            // raises Closing, which runs ViewClosing.
            DialogResult = dialogResult;
            ((ConfigurationPathsViewModel)DataContext).Close -= CloseView;
            Close();
        }
    }
}
