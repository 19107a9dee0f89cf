using System.Collections.Generic;

namespace DallaZo.Revit.MenuBuilder.Ribbon
{
    /// <summary>
    /// Two or three items stacked over each other in one place of the panel.
    /// </summary>
    public class StackMenuItem : IMenuItem
    {
        public string Name { get; set; }

        public List<IMenuItem> Items { get; set; } = new List<IMenuItem>();

        /// <summary>
        /// Whether the stacked buttons show their large images. The images are Revit's to draw:
        /// the builder gives none, so on the panel this changes nothing.
        /// </summary>
        public bool UseMenuItemLargeImage { get; set; }

        /// <summary>
        /// Whether the stacked buttons show their texts. The Revit API has no such setting, so on
        /// the panel this changes nothing.
        /// </summary>
        public bool ShowMenuItemTitle { get; set; } = true;
    }
}
