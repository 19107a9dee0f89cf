using System.Collections.Generic;

namespace DallaZo.Revit.MenuBuilder.Ribbon
{
    /// <summary>
    /// A button that opens a list of buttons and separators.
    /// </summary>
    public class PulldownMenuItem : IMenuItem
    {
        public string Name { get; set; }

        public string ToolTip { get; set; }

        public List<IMenuItem> Items { get; set; } = new List<IMenuItem>();

        /// <summary>
        /// Whether the listed buttons show small images. The images are Revit's to draw: the
        /// builder gives none, so on the panel this changes nothing.
        /// </summary>
        public bool UseSmallImagesForChildItems { get; set; }
    }
}
