using Autodesk.Revit.UI;

namespace DallaZo.Revit.MenuBuilder.Ribbon
{
    /// <summary>
    /// An item the menu builder puts on a ribbon panel: a button, a stack, a pull-down or a
    /// separator.
    /// </summary>
    public interface IMenuItem
    {
        /// <summary>
        /// The item's name on the ribbon; its text is looked up under this name.
        /// </summary>
        string Name { get; }
    }

    /// <summary>
    /// A button that runs an external command.
    /// </summary>
    internal class PushMenuItem : IMenuItem
    {
        public PushMenuItem(PushButtonData data)
        {
            Data = data;
        }

        public string Name => Data.Name;

        public PushButtonData Data { get; }
    }

    /// <summary>
    /// A line between the items of a panel or a pull-down.
    /// </summary>
    internal class SeparatorMenuItem : IMenuItem
    {
        public string Name => string.Empty;
    }
}
