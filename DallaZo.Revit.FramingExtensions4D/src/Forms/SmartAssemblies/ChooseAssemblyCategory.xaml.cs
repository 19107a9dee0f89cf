using System.Windows;
using System.Windows.Media;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// Lets the user choose one of the categories present in the model; RESULT names the choice,
    /// and stays empty when the window is closed without one.
    /// </summary>
    public partial class ChooseAssemblyCategory : Window
    {
        public string RESULT = "";

        public ChooseAssemblyCategory(AvailableCategoriesInModel availableCategories, ImageSource icon)
        {
            DataContext = availableCategories;
            Icon = icon;
            InitializeComponent();
        }

        private void Choose_Click(object sender, RoutedEventArgs e)
        {
            RESULT = (string)((FrameworkElement)sender).Tag;
            Close();
        }
    }
}
