using System.Windows;
using DallaZo.Common.UI;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// The old-style window choosing the configuration folder of a ConfigurationPathConfig, its
    /// data context.
    /// </summary>
    public partial class ConfigurePaths : Window
    {
        public ConfigurePaths(string helpUrl)
        {
            InitializeComponent();
            WindowHelpCommand.SetWindowHelpCommand(this, helpUrl);
        }
    }
}
