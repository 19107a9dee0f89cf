namespace DallaZo.Wpf.UI
{
    /// <summary>
    /// Creating one makes the host load the assembly that holds the shared WPF styles before a
    /// view's XAML asks for them: an add-in's referenced assemblies are loaded only when code first
    /// uses one of their types.
    /// </summary>
    public class WpfStylesSHack
    {
    }
}
