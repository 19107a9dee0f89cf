/*
 * WPF user control whose only code-behind work is loading its XAML layout when constructed.
 */
using System.Windows.Controls;

namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig {
  /// <summary>
  /// Логика взаимодействия для MarkingByParametersView.xaml
  /// </summary>
  public partial class MarkingByParametersView: UserControl {
    public MarkingByParametersView() {
      // Builds the XAML-defined content; named elements are null before this call.
      InitializeComponent();
    }
  }
}
