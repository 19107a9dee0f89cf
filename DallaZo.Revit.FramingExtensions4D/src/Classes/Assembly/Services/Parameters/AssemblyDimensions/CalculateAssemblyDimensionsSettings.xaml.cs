/*
 * WPF user control whose layout and content come entirely from its paired XAML markup.
 */
using System.Windows.Controls;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Services.Parameters.AssemblyDimensions
{
    public partial class CalculateAssemblyDimensionsSettings : UserControl
    {
        public CalculateAssemblyDimensionsSettings()
        {
            // Loads the XAML; controls named in the markup are unset until this runs.
            InitializeComponent();
        }
    }
}
