using Ac.AppApi.Models.Menu;
using Autodesk.Revit.UI;

namespace Ac.AppApi.Controllers.Interfaces
{
    /// <summary>
    /// An add-in that gives a docking host the menu of its commands.
    /// </summary>
    public interface IDocableMenuCreator
    {
        DocableMenu CreateDocableAplicationMenus(UIApplication uiApp);
    }
}
