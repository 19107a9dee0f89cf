using Autodesk.Revit.UI;

namespace Ac.AppApi.Controllers.Interfaces
{
    /// <summary>
    /// A tool that a host starts on the running Revit application, reporting how it ended.
    /// </summary>
    public interface ISmartRevitAppWithResult
    {
        Result Start(UIApplication uiApp);
    }
}
