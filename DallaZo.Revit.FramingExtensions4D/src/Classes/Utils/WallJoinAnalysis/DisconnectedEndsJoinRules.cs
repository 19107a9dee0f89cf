using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils.WallJoinAnalysis
{
    /// <summary>
    /// Rules for walls whose ends the user disconnected.
    /// </summary>
    public static class DisconnectedEndsJoinRules
    {
        /// <summary>
        /// A wall disconnected at both ends stands free and is framed into no other wall.
        /// </summary>
        public static bool IsDisconnectedTJoinAllowed(Wall wall)
        {
            return WallUtils.IsWallJoinAllowedAtEnd(wall, 0) || WallUtils.IsWallJoinAllowedAtEnd(wall, 1);
        }
    }
}
