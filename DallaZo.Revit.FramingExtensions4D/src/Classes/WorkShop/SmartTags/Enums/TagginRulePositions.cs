using System;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums
{
    /// <summary>
    /// Where along the element's width a tag goes. PositionByHost leaves it to the host.
    /// </summary>
    public enum TagginRulePositionHorizontal
    {
        Left,
        Center,
        Right,
        PositionByHost
    }

    /// <summary>
    /// Where along the element's height a tag goes: Middle is the top edge, Center halfway up.
    /// PositionByHost leaves it to the host.
    /// </summary>
    public enum TagginRulePositionVertical
    {
        Middle,
        Bottom,
        Center,
        PositionByHost
    }

    /// <summary>
    /// The direction a tag is moved in to clear an overlap.
    /// </summary>
    public enum TagginRulePositionCorrection
    {
        Horizontal,
        Vertical
    }

    public static class TagginRuleEnumExtensions
    {
        /// <summary>
        /// The value's text, under the key "enum" + type + value, for example
        /// "enumTagginRulePositionHorizontalLeft"; the value's name when there is none.
        /// </summary>
        public static string GetLocalizationKeyDescription(this Enum value)
        {
            return FramingLocalizationUtils.GetString("enum" + value.GetType().Name + value, value.ToString());
        }
    }
}
