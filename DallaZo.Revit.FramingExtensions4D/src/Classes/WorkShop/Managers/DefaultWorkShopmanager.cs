namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.Managers
{
    /// <summary>
    /// The workshop-drawing settings the views of assemblies are made by.
    /// </summary>
    public class DefaultWorkShopmanager
    {
    }
}
