using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel
{
    /// <summary>
    /// A custom join as the user keeps it in a configuration folder.
    /// </summary>
    public class CustomJoinVm : CustomConnectionBase
    {
    }
}
