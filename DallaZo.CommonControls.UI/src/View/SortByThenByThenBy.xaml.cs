/*
 * Code-behind for this user control does nothing but create a WpfStylesSHack instance and then
 * load its XAML layout.
 */
using DallaZo.Wpf.UI;
using System.Windows.Controls;

namespace DallaZo.CommonControls.UI.View
{
    /// <summary>
    /// Interaction logic for SortByThenByThenBy.xaml
    /// </summary>
    public partial class SortByThenByThenBy : UserControl
    {
        public SortByThenByThenBy()
        {
            new WpfStylesSHack();
            InitializeComponent();
        }
    }
}
