using System;
using System.Windows;
using System.Windows.Controls;
using DallaZo.Repository.Configuration.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// The framing configuration window: a configuration chosen in the list, its tree of tabs.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Told of the framing configuration chosen, and of an opening configuration changed.
        /// </summary>
        public Action<FrameConfigurationInfo> ConfigurationChanged;
        public Action<IXmlConfigurationBase, FrameConfigurationData> OpenningConfigurationChanged;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = WPF;
        }

        public MainWindowVM WPF { get; } = new MainWindowVM();

        private void cbConfigs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cbConfigs_SelectionChanged(cbConfigs);
        }

        /// <summary>
        /// Takes up the configuration chosen in the list (whatever list is passed).
        /// </summary>
        public void cbConfigs_SelectionChanged(ComboBox comboBox)
        {
            ConfigurationChanged?.Invoke(cbConfigs.SelectedItem as FrameConfigurationInfo);
        }
    }
}
