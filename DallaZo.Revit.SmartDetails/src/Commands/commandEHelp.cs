using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.AppApi.Controllers.Interfaces;
using Ac.Gui.Controls;
using DallaZo.Utilities;
using DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.Revit.SmartDetails.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class commandEHelp : IExternalCommand, ISmartRevitAppWithResult
    {
        /// <summary>
        /// The help page of the running tool, as its host registered it for the component; empty
        /// when none is registered, so the windows keep their own default page.
        /// </summary>
        public static string GetHelpURL()
        {
            return ConfigAppDomain.GetHelpAdress(CurrentComponent.Component);
        }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Opens the help page in the browser; without one there is nothing to open.
        /// </summary>
        public Result Start(UIApplication uiApp)
        {
            string helpUrl = GetHelpURL();
            if (string.IsNullOrWhiteSpace(helpUrl))
            {
                return Result.Failed;
            }
            HttpLinkLauncher.OpenLink(helpUrl);
            return Result.Succeeded;
        }
    }
}
