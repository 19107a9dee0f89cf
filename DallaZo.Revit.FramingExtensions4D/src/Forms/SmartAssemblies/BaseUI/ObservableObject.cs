using DallaZo.Revit.WPFStyles.Base;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.BaseUI
{
    /// <summary>
    /// An object the smart assemblies' views bind to: the tools' view model base.
    /// </summary>
    public class ObservableObject : ViewModelBase
    {
    }
}
