using Ac.Products;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.Extentions.Utilities;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.SmartDetails.Commands;
using DallaZo.Revit.SmartDetails.HelperClasses;
using DallaZo.Revit.SmartDetails.Menu;
using DallaZo.Utilities;
using DallaZo.Utilities.AppDomainUtils;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DallaZo.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Started as Revit starts it, the add-in registers its name and the library installed
        /// beside it; a command then finds the library of the project's units and binds the
        /// details parameters of its file to walls.
        /// </summary>
        [Fact]
        public void TheStartRegistersTheToolAndItsLibraryWhoseParametersACommandBinds()
        {
            using (new TempAppData())
            {
                try
                {
                    var app = new UIControlledApplication();
                    new SmartDetailsApplication().OnStartup(app);

                    string library = Path.Combine(Path.GetDirectoryName(typeof(SmartDetailsApplication).Assembly.Location), "Library");
                    Assert.Equal("Smart Details", CurrentComponent.Component.DisplayName);
                    Assert.Equal(library, app.ControlledApplication.GetLibraryPaths()["T4B Smart Details"]);

                    // As Core starts a command: the library of the project's units (the gravity
                    // point tells when it is missing), then the shared parameters step.
                    var doc = new Document();
                    string metric = null;
                    Assert.Empty(Dialogs.Close(() => metric = LibraryUtilities.GetLibraryLocation(doc.DisplayUnitSystem,
                        LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), true)));
                    ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.LibraryPathFull", metric + "\\");
                    SharedParametersHelperClass.CreateSharedparameters(RevitModel.Open(doc));

                    foreach (string name in new[] { "DC", "SD Configuration" })
                    {
                        Assert.Contains(RevitModel.Bound(doc, name).binding.Categories, c => c.BuiltInCategory == BuiltInCategory.OST_Walls);
                    }
                }
                finally
                {
                    CurrentComponent.Component = new Component();
                    CurrentComponent.InstalledComponent = null;
                    ConfigAppDomain.SetComponentLibaryPathDomain(null);
                    ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.LibraryPathFull", null);
                }
            }
        }

        /// <summary>
        /// Every command of the add-in is a button of the ribbon OnStartup makes and an item of the
        /// dockable menus (help but on the ribbon), the IFC ones only in the MEP edition (started
        /// by its own application class), whose buttons take its own texts.
        /// </summary>
        [Theory]
        [InlineData(SmartDetailsToolType.SmartDetails)]
        [InlineData(SmartDetailsToolType.MepHangers)]
        public void TheRibbonAndTheDockableMenusRunEveryCommand(SmartDetailsToolType edition)
        {
            try
            {
                bool mep = edition == SmartDetailsToolType.MepHangers;
                var app = new UIControlledApplication();
                Assert.Equal(Result.Succeeded, (mep ? new SmartDetailsMepApplication() : new SmartDetailsApplication()).OnStartup(app));
                RibbonPanel panel = app.GetRibbonPanels(app.TabNames.Single()).Single();
                var buttons = panel.GetItems().SelectMany(i => i is PulldownButton pulldown ? pulldown.GetItems() : new[] { (PushButton)i }).ToList();
                var docked = new DocableAppLauncher().CreateDocableAplicationMenus(null).MenuGroups.SelectMany(g => g.MenuItems);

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
                CurrentComponent.Component = new Component();
                CurrentComponent.InstalledComponent = null;
                ConfigAppDomain.SetComponentLibaryPathDomain(null);
            }
        }
    }
}
