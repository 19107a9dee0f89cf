/*
 * Keeps the help address given at construction and opens it on Help. OK closes the window with a
 * true dialog result.
 */
using System.Windows;
using Ac.Gui.Controls;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails
{
    /// <summary>
    /// The smart-details configuration window: the configuration's name and its rules.
    /// </summary>
    public partial class ConfigurationTreeWindow : Window
    {
        private readonly string _helpUrl;

        public ConfigurationTreeWindow(string helpUrl)
        {
            InitializeComponent();
            _helpUrl = helpUrl;
        }

        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            HttpLinkLauncher.OpenLink(_helpUrl);
        }

        /// <summary>
        /// When the window is shown with ShowDialog, setting DialogResult closes it.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
