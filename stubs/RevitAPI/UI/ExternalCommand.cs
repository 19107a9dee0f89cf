// Stand-in for the Revit API (IExternalApplication, IExternalCommand, IExternalCommandAvailability,
// ExternalCommandData, ElementSet): how Revit starts an add-in and runs its commands.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The elements a command may hand back to Revit to highlight when it fails.
    /// </summary>
    public class ElementSet
    {
    }
}

namespace Autodesk.Revit.UI
{
    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, DB.ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, DB.CategorySet selectedCategories);
    }

    /// <summary>
    /// What Revit hands a command it runs: the application with its open document.
    /// </summary>
    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }
}
