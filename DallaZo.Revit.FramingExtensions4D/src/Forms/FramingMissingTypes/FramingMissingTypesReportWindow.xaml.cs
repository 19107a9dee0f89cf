/*
 * Window whose XAML holds the list and buttons that the missing-types logger fills and wires up.
 */
using System.Windows;

namespace DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes
{
    public partial class FramingMissingTypesReportWindow : Window
    {
        public FramingMissingTypesReportWindow()
        {
            InitializeComponent();
        }
    }
}
