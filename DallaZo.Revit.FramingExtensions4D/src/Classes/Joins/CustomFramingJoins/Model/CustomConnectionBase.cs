using System.Collections.Generic;
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// The groups of members of a custom join, in the order they are placed.
    /// </summary>
    public class CustomConnectionBaseBase
    {
        public List<CustomJoinItemWithType> Items { get; set; } = new List<CustomJoinItemWithType>();
    }

    /// <summary>
    /// A custom join: its groups of members and how its members are cut at each of their two
    /// ends with the members they meet.
    /// </summary>
    public class CustomConnectionBase
    {
        public CustomConnectionBaseBase Definition { get; set; } = new CustomConnectionBaseBase();

        public BridgingCutType StartCutType { get; set; }
        public BridgingCutType EndCutType { get; set; }

        /// <summary>
        /// The spacing before the first group, 0 for a join without groups.
        /// </summary>
        public double GetFirstItemSpacing()
        {
            return Definition.Items.FirstOrDefault()?.JoinItemDefinition.Spacing ?? 0;
        }
    }
}
