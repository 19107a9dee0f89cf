using Autodesk.Revit.DB;

namespace Ac.Revit.Framing4D.UI.ViewModels.FrameHostTypes
{
    /// <summary>
    /// Which host types the framing works on.
    /// </summary>
    public static class FrameHostTypesMegaConfig
    {
        /// <summary>
        /// Only basic walls are framed: curtain and stacked walls have no layers of their own.
        /// </summary>
        public static bool IsWallTypeAllowed(WallType wallType)
        {
            return wallType != null && wallType.Kind == WallKind.Basic;
        }
    }
}
