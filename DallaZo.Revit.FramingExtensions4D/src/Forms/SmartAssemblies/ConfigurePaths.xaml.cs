using System.Windows;
using DallaZo.Common.UI;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// The old-style window choosing the configuration folder of a ConfigurationPathConfig, its
    /// data context. The box below the list edits the chosen folder or gives one to add.
    /// </summary>
    public partial class ConfigurePaths : Window
    {
        public ConfigurePaths(string helpUrl)
        {
            InitializeComponent();
            WindowHelpCommand.SetWindowHelpCommand(this, helpUrl);
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            var config = (ConfigurationPathConfig)DataContext;
            config.Paths.Add(textBoxPath.Text);
            listBoxPaths.Items.Refresh();
            listBoxPaths.SelectedIndex = config.Paths.Count - 1;
        }

        /// <summary>
        /// The chosen folder takes the box's text, and the settings the framing tools read are
        /// saved with it chosen (added first when nothing was chosen).
        /// </summary>
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            var config = (ConfigurationPathConfig)DataContext;
            if (listBoxPaths.SelectedIndex >= 0)
            {
                config.Paths[listBoxPaths.SelectedIndex] = textBoxPath.Text;
            }
            FramingConfigurationPathConfigUtils.SetPath(config, textBoxPath.Text);
            DialogResult = true;
        }
    }
}
