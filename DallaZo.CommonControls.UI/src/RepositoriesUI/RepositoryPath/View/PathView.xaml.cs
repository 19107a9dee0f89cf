/*
 * Code-behind for the row view, which only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.View
{
    /// <summary>
    /// Interaction logic for PathView.xaml
    /// </summary>
    public partial class PathView : UserControl
    {
        public PathView()
        {
            InitializeComponent();
        }       
    }
}
