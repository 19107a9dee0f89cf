using System.Windows;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// The floating window shown while a single part is picked for splitting.
    /// </summary>
    public partial class SpliSinglePartForm : Window
    {
        public SpliSinglePartForm()
        {
            InitializeComponent();
        }
    }
}
