using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.MenuBuilder.Ribbon;
using DallaZo.Revit.SmartDetails.Commands;
using DallaZo.Revit.SmartDetails.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DallaZo.Tests
{
    public class MenuBuilderTests
    {
        public class Plain : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements) => Result.Succeeded;
        }

        public class Checked : Plain, IExternalCommandAvailability
        {
            public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories) => true;
        }

        private static string Text(RibbonItem item) => item == null ? "-" : item.ItemText;

        [Fact]
        public void PutsButtonsStacksPulldownsAndSeparatorsOnThePanelInOrder()
        {
            var app = new UIControlledApplication();
            var builder = new MenuBuilder(app, "Tab");
            var menu = new Menu(builder);

            var panel = builder.CreatePanel("Panel", new List<IMenuItem>
            {
                menu.CreatePushItem<Plain>(),
                menu.CreateSeparator(),
                menu.CreateStackMenuItem(new StackMenuItem { Items = { menu.CreatePushItem<Checked>("checkedA"), menu.CreatePushItem<Checked>("checkedB") } }),
                menu.CreatePullDownItem("pull", "tip", new List<IMenuItem> { menu.CreatePushItem<Plain>("p1"), menu.CreateSeparator(), menu.CreatePushItem<Plain>("p2") }),
                menu.CreateStackMenuItem(new StackMenuItem
                {
                    Items = { menu.CreatePushItem<Plain>("s1"), menu.CreatePushItem<Plain>("s2"), new PulldownMenuItem { Name = "inStack", Items = { menu.CreatePushItem<Checked>("s3") } } }
                })
            });
            builder.CreatePanel("Second", new List<IMenuItem>());

            Assert.Equal(new[] { "Panel", "Second" }, app.GetRibbonPanels("Tab").Select(p => p.Name));
            Assert.Equal(new[] { "Plain", "", "checkedA checkedB", "pull", "s1 s2 inStack" }, panel.Slots.Select(s => string.Join(" ", s.Select(Text))));
            var pull = (PulldownButton)panel.Slots[3][0];
            Assert.Equal("tip", pull.ToolTip);
            Assert.Equal(new[] { "p1", "-", "p2" }, pull.Layout.Select(Text));
            Assert.Equal(new[] { "s3" }, ((PulldownButton)panel.Slots[4][2]).GetItems().Select(Text));
            var plain = (PushButton)panel.Slots[0][0];
            var isChecked = (PushButton)panel.Slots[2][0];
            Assert.Equal(typeof(Plain).FullName, plain.ClassName);
            Assert.Equal(typeof(Plain).Assembly.Location, plain.AssemblyName);
            Assert.Null(plain.AvailabilityClassName);
            Assert.Equal(typeof(Checked).FullName, isChecked.AvailabilityClassName);
        }

        [Fact]
        public void RefusesStacksRevitCannotDraw()
        {
            var builder = new MenuBuilder(new UIControlledApplication(), "Tab");
            var menu = new Menu(builder);
            IMenuItem Stack(params IMenuItem[] items) => new StackMenuItem { Name = "stack", Items = items.ToList() };

            Assert.Throws<ArgumentException>(() => builder.CreatePanel("One", new List<IMenuItem> { Stack(menu.CreatePushItem<Plain>()) }));
            Assert.Throws<ArgumentException>(() => builder.CreatePanel("Four", new List<IMenuItem> { Stack(menu.CreatePushItem<Plain>("a"), menu.CreatePushItem<Plain>("b"), menu.CreatePushItem<Plain>("c"), menu.CreatePushItem<Plain>("d")) }));
            Assert.Throws<ArgumentException>(() => builder.CreatePanel("Separated", new List<IMenuItem> { Stack(menu.CreatePushItem<Plain>(), menu.CreateSeparator()) }));
        }
    }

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
                var buttons = app.GetRibbonPanels(app.TabNames.Single()).Single().GetItems()
                    .SelectMany(i => i is PulldownButton pulldown ? pulldown.GetItems() : new[] { (PushButton)i }).ToList();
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
            }
            finally
            {
                SmartDetailsGlobalSettings.SmartDetailsToolType = SmartDetailsToolType.SmartDetails;
            }
        }
    }
}
