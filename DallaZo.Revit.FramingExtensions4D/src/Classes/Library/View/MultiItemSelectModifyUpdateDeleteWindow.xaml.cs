using System.Windows;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Library.View
{
    /// <summary>
    /// Lists items (the configurations inserted on a host) for the user to update, modify or
    /// delete each.
    /// </summary>
    public partial class MultiItemSelectModifyUpdateDeleteWindow : Window
    {
        public MultiItemSelectModifyUpdateDeleteWindow()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
