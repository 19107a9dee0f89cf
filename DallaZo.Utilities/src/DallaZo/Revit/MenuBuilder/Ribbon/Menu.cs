using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace DallaZo.Revit.MenuBuilder.Ribbon
{
    /// <summary>
    /// Makes the items of an add-in's ribbon, which the menu builder then puts on a panel.
    /// </summary>
    public class Menu
    {
        private readonly MenuBuilder menuBuilder;

        public Menu(MenuBuilder menuBuilder)
        {
            this.menuBuilder = menuBuilder;
        }

        /// <summary>
        /// A button that runs the command T, its text looked up under the command's class name.
        /// </summary>
        public IMenuItem CreatePushItem<T>() where T : IExternalCommand
        {
            return CreatePushItem<T>(typeof(T).Name);
        }

        /// <summary>
        /// A button that runs the command T, its name and text taken from the resource name.
        /// </summary>
        public IMenuItem CreatePushItem<T>(string resourceName) where T : IExternalCommand
        {
            return new PushMenuItem(menuBuilder.CreatePushButtonData(resourceName, typeof(T)));
        }

        public IMenuItem CreateStackMenuItem(StackMenuItem stackMenuItem)
        {
            return stackMenuItem;
        }

        /// <summary>
        /// A pull-down listing the items in order; an empty tooltip leaves it without one.
        /// </summary>
        public IMenuItem CreatePullDownItem(string resourceName, string toolTip, List<IMenuItem> items)
        {
            return new PulldownMenuItem() { Name = resourceName, ToolTip = toolTip, Items = items };
        }

        public IMenuItem CreateSeparator()
        {
            return new SeparatorMenuItem();
        }
    }
}
