using System.Collections.Generic;
using Autodesk.Revit.DB;
using DallaZo.Revit.Extentions.BID.WallJoins.Enums;
using DallaZo.Revit.FramingExtensions4D.FramingJoins.JoinTypes;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils.WallJoinAnalysis
{
    /// <summary>
    /// A wall (_wall0) meeting another (_wall1): how they meet and the end of _wall0 at the join
    /// (-1 when none).
    /// </summary>
    public class WallAndInteger
    {
        public Wall _wall0;
        public Wall _wall1;
        public WallConnectionType _connectionType;
        public int _wall0End;

        public WallAndInteger(Wall wall0, Wall wall1, WallConnectionType connectionType,
            WallJoinType wall0JoinType, WallJoinType wall1JoinType, WallJoinType joinType, int wall0End, int wall1End)
        {
            _wall0 = wall0;
            _wall1 = wall1;
            _connectionType = connectionType;
            _wall0End = wall0End;
        }

        /// <summary>
        /// Set when another T-join onto the same wall crosses this one there.
        /// </summary>
        public bool IsCrossJoin { get; set; }

        public List<TJoinCrossMember> CrossJoins { get; set; }
    }
}
