using Ac.Mui;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.MenuBuilder.Ribbon
{
    /// <summary>
    /// Puts an add-in's menu items on its own tab of Revit's ribbon. Texts are looked up under the
    /// items' names, tooltips under the names followed by "Tooltip".
    /// </summary>
    public class MenuBuilder
    {
        private readonly UIControlledApplication application;
        private readonly string tabName;
        private bool tabCreated;

        public MenuBuilder(UIControlledApplication application, string tabName)
        {
            this.application = application;
            this.tabName = tabName;
        }

        /// <summary>
        /// Makes the tab on first use and a panel on it, and puts the items on the panel in order:
        /// a button or a pull-down in a place of its own, a stack's two or three items over each
        /// other, a separator as a line.
        /// </summary>
        public RibbonPanel CreatePanel(string panelName, IEnumerable<IMenuItem> items)
        {
            if (!tabCreated)
            {
                application.CreateRibbonTab(tabName);
                tabCreated = true;
            }
            var panel = application.CreateRibbonPanel(tabName, panelName);
            foreach (var item in items)
            {
                if (item is SeparatorMenuItem)
                {
                    panel.AddSeparator();
                }
                else if (item is StackMenuItem stack)
                {
                    AddStack(panel, stack);
                }
                else
                {
                    FillPulldown(panel.AddItem(CreateItemData(item)), item);
                }
            }
            return panel;
        }

        /// <summary>
        /// A button's data: Revit runs the command's class from its assembly, and asks the class
        /// whether the command is available when it implements IExternalCommandAvailability.
        /// </summary>
        internal PushButtonData CreatePushButtonData(string resourceName, Type commandType)
        {
            return new PushButtonData(resourceName, Localization.GetString(resourceName), commandType.Assembly.Location, commandType.FullName)
            {
                ToolTip = Localization.GetString(resourceName + "Tooltip", string.Empty),
                AvailabilityClassName = typeof(IExternalCommandAvailability).IsAssignableFrom(commandType) ? commandType.FullName : null
            };
        }

        /// <summary>
        /// Revit stacks two or three items; a stack of another size cannot stand on the ribbon.
        /// </summary>
        private static void AddStack(RibbonPanel panel, StackMenuItem stack)
        {
            var data = stack.Items.Select(CreateItemData).ToList();
            IList<RibbonItem> created;
            if (data.Count == 2)
            {
                created = panel.AddStackedItems(data[0], data[1]);
            }
            else if (data.Count == 3)
            {
                created = panel.AddStackedItems(data[0], data[1], data[2]);
            }
            else
            {
                throw new ArgumentException("The stack " + stack.Name + " holds " + data.Count + " items; Revit stacks two or three.");
            }
            for (int i = 0; i < created.Count; i++)
            {
                FillPulldown(created[i], stack.Items[i]);
            }
        }

        /// <summary>
        /// The data of a button or a pull-down; separators and stacks have a place of their own.
        /// </summary>
        private static RibbonItemData CreateItemData(IMenuItem item)
        {
            if (item is PushMenuItem push)
            {
                return push.Data;
            }
            if (item is PulldownMenuItem pulldown)
            {
                return new PulldownButtonData(pulldown.Name, Localization.GetString(pulldown.Name)) { ToolTip = pulldown.ToolTip };
            }
            throw new ArgumentException("The item " + item.Name + " cannot stand inside a stack.");
        }

        private static void FillPulldown(RibbonItem created, IMenuItem item)
        {
            if (created is PulldownButton pulldownButton)
            {
                foreach (var child in ((PulldownMenuItem)item).Items)
                {
                    if (child is SeparatorMenuItem)
                    {
                        pulldownButton.AddSeparator();
                    }
                    else
                    {
                        pulldownButton.AddPushButton((PushButtonData)CreateItemData(child));
                    }
                }
            }
        }
    }
}
