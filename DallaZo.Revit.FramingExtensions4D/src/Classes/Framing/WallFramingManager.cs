using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using DallaZo.Revit.FramingExtensions4D.Classes.Profile;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing
{
    /// <summary>
    /// The framing of a wall, or of a part made from walls: the host and its framed layer.
    /// </summary>
    public class WallFramingManager
    {
        public WallFramingManager(FramingHost frameHost)
        {
            FrameHost = frameHost;
            FrameHostProfile = new HostObjectProfileInLayer((Wall)frameHost.ParentHost);
        }

        public FramingHost FrameHost { get; }
        public HostObjectProfileInLayer FrameHostProfile { get; }
    }
}
