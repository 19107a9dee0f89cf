using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// The spans of the groups placed so far, so that groups against the same side stack one after
    /// another.
    /// </summary>
    public class CustomJoinAnalysisInfo
    {
        private readonly List<(JoinItemPossition Position, XYZ Start, XYZ End)> _groups = new List<(JoinItemPossition, XYZ, XYZ)>();

        public void OnGroupDrawEnd(XYZ groupStart, XYZ groupEnd, CustomJoinItemWithType item)
        {
            _groups.Add((item.JoinItemDefinition.Position, groupStart, groupEnd));
        }

        /// <summary>
        /// Where the next group of the item's position starts: at the outer end of a group placed
        /// before in that position (groupsBack 0 the last one), its start for ExternalSide1, which
        /// stacks outwards, its end for the others; where none was placed, at the default point.
        /// </summary>
        public XYZ GetLast(CustomJoinItemWithType item, XYZ defaultPoint, int groupsBack)
        {
            var position = item.JoinItemDefinition.Position;
            var same = _groups.Where(g => g.Position == position).ToList();
            if (same.Count <= groupsBack)
            {
                return defaultPoint;
            }
            var group = same[same.Count - 1 - groupsBack];
            return position == JoinItemPossition.ExternalSide1 ? group.Start : group.End;
        }
    }
}
