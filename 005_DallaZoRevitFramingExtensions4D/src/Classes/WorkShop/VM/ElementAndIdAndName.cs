namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// An element type offered in a list of the detail settings.
    /// </summary>
    public class ElementAndIdAndName
    {
    }
}
