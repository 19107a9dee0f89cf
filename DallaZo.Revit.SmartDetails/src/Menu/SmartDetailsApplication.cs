using Ac.Products;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.MenuBuilder.Ribbon;
using DallaZo.Utilities;
using DallaZo.Utilities.AppDomainUtils;
using System.Collections.Generic;
using System.IO;

namespace DallaZo.Revit.SmartDetails.Menu
{
    /// <summary>
    /// The add-in as Revit starts it (its .addin manifest names this class): registers the tool
    /// and the library installed beside its assembly, and puts the tool's buttons on its ribbon
    /// tab; the edition running chooses the mechanical hanger items.
    /// </summary>
    public class SmartDetailsApplication : IExternalApplication
    {
        public virtual Result OnStartup(UIControlledApplication application)
        {
            string displayName = Properties.Resources.ApplicationData_SubProductC47;
            string library = Path.Combine(Path.GetDirectoryName(typeof(SmartDetailsApplication).Assembly.Location), "Library");
            CurrentComponent.Component = new Component() { DisplayName = displayName };
            CurrentComponent.InstalledComponent = new InstalledComponent() { LibraryLocation = library };
            ConfigAppDomain.SetComponentLibaryPathDomain(library);
            // The user's folder, where commands keep their copies of the library's files.
            Directory.CreateDirectory(ApplicationData.GetApplicationDataAndToolFolder());
            ApplicationData.SetLibraryPaths(application, displayName, library);

            bool isMepHanges = SmartDetailsGlobalSettings.SmartDetailsToolType.IsMepHanges();
            var menuBuilder = new DallaZo.Revit.MenuBuilder.Ribbon.MenuBuilder(application, Properties.Resources.ApplicationData_ProductC47);
            var ribbon = new CreateRibbon(menuBuilder);
            var items = new List<IMenuItem>()
            {
                ribbon.CreateInsertElementsMenuItem(isMepHanges),
                ribbon.CreateAutoInsertMenuItem(isMepHanges),
                ribbon.UpdateElementsParametersMenuItem(isMepHanges),
                ribbon.CreateMultiRangeManagerMenuItem(),
                ribbon.CreateModifyDeleteElementsMenuItem(),
                ribbon.DeleteStackMenuItem(isMepHanges),
                ribbon.CreateGravityPointMenuItem()
            };
            // As in the dockable menus, only the mechanical hanger edition replaces IFC elements.
            if (isMepHanges)
            {
                items.Add(ribbon.CreateReplaceIfcMenuItem());
            }
            items.Add(ribbon.CreateSettingsAndConfigMenuItem(isMepHanges));
            menuBuilder.CreatePanel(Properties.Resources.ApplicationData_SubProductC47, items);
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
