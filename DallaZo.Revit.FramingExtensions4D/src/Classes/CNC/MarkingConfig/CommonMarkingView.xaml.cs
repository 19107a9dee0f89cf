using System.Windows.Controls;

namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig {
  /// <summary>
  /// Логика взаимодействия для CommonMarkingView.xaml
  /// </summary>
  public partial class CommonMarkingView: UserControl {
    public CommonMarkingView() {
      // Creates the XAML checkboxes; their named fields are null before this call.
      InitializeComponent();
    }
  }
}
