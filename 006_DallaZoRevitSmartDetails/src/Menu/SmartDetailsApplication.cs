using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.MenuBuilder.Ribbon;
using System.Collections.Generic;

namespace DallaZo.Revit.SmartDetails.Menu
{
    /// <summary>
    /// The add-in as Revit starts it (its .addin manifest names this class): puts the tool's
    /// buttons on its ribbon tab; the edition running chooses the mechanical hanger items.
    /// </summary>
    public class SmartDetailsApplication : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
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
