using System.Drawing;

namespace DallaZo.Revit.Extentions.Common.Controls
{
    /// <summary>
    /// Colours of the element browser's cells.
    /// </summary>
    public static class GlobalColorValues
    {
        /// <summary>
        /// A cell that cannot be changed (a type's value, or a parameter the element lacks).
        /// </summary>
        public static readonly Color ReadOnlyAndType = Color.Gainsboro;
    }

    /// <summary>
    /// Colours of the state of what a tool inserted on an element.
    /// </summary>
    public static class GlobalConstants
    {
        public static readonly Color UpToDate = Color.PaleGreen;
        public static readonly Color UpToDateWithGravityPoint = Color.MediumAquamarine;
        public static readonly Color NeedsUpdate = Color.Khaki;
        public static readonly Color DeletedWTC = Color.LightCoral;
        public static readonly Color InvalidElementSchema = Color.Plum;
        public static readonly Color GeometryChanged = Color.SandyBrown;
    }
}
