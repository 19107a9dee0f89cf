using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.SmartDetails.Commands;
using DallaZo.Revit.SmartDetails.Menu;
using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DallaZo.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Every command of the add-in is a button of the ribbon OnStartup makes and an item of the
        /// dockable menus (help but on the ribbon), the IFC ones only in the MEP edition, whose
        /// buttons take its own texts.
        /// </summary>
        [Theory]
        [InlineData(SmartDetailsToolType.SmartDetails)]
        [InlineData(SmartDetailsToolType.MepHangers)]
        public void TheRibbonAndTheDockableMenusRunEveryCommand(SmartDetailsToolType edition)
        {
            SmartDetailsGlobalSettings.SmartDetailsToolType = edition;
            try
            {
                var app = new UIControlledApplication();
                Assert.Equal(Result.Succeeded, new SmartDetailsApplication().OnStartup(app));
                RibbonPanel panel = app.GetRibbonPanels(app.TabNames.Single()).Single();
                var buttons = panel.GetItems().SelectMany(i => i is PulldownButton pulldown ? pulldown.GetItems() : new[] { (PushButton)i }).ToList();
                var docked = new DocableAppLauncher().CreateDocableAplicationMenus(null).MenuGroups.SelectMany(g => g.MenuItems);

                bool mep = edition == SmartDetailsToolType.MepHangers;
                Type[] types;
                try
                {
                    types = typeof(SmartDetailsApplication).Assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // Under Mono the add-in's WPF types do not load; its commands do.
                    types = ex.Types;
                }
                var commands = types.Where(t => t?.Namespace == typeof(commandEHelp).Namespace && typeof(IExternalCommand).IsAssignableFrom(t))
                    .Where(t => !t.IsAbstract && (mep || !t.Name.StartsWith("cReplaceIfc")))
                    .Select(t => t.FullName).OrderBy(n => n).ToList();
                Assert.Equal(mep ? 22 : 19, commands.Count);
                Assert.Equal(commands, buttons.Select(b => b.ClassName).OrderBy(n => n));
                Assert.Equal(commands.Where(n => n != typeof(commandEHelp).FullName), docked.Select(i => i.ClassName).OrderBy(n => n));
                Assert.All(buttons, b => Assert.Equal(typeof(SmartDetailsApplication).Assembly.Location, b.AssemblyName));
                Assert.Equal(mep, buttons.Any(b => b.Name == "cInsertDetailsMep"));

                // Stacks of two and three, pull-downs on their own and in a stack, help after a
                // separator; Revit asks a command whether it is available when its class can tell.
                Assert.Equal(mep ? new[] { 1, 1, 2, 1, 2, 3, 1, 1, 3 } : new[] { 1, 1, 2, 1, 2, 3, 1, 3 }, panel.Slots.Select(s => s.Count));
                Assert.Equal(new[] { "cPathConfiguration", "cSetTemplateFileLocation", "cShowProjectFamilyBrowser", "-", "commandEHelp" },
                    ((PulldownButton)panel.Slots.Last().Last()).Layout.Select(b => b?.Name ?? "-"));
                Assert.All(buttons, b => Assert.Equal(typeof(IExternalCommandAvailability).IsAssignableFrom(typeof(SmartDetailsApplication).Assembly.GetType(b.ClassName)) ? b.ClassName : null, b.AvailabilityClassName));
            }
            finally
            {
                SmartDetailsGlobalSettings.SmartDetailsToolType = SmartDetailsToolType.SmartDetails;
            }
        }
    }
}
