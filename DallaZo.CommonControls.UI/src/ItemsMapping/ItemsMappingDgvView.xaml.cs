/*
 * WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace DallaZo.CommonControls.UI.ItemsMapping
{
    public partial class ItemsMappingDgvView : UserControl
    {
        public ItemsMappingDgvView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}
