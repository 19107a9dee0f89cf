using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// An element that hosts smart details, with the info persisted on it (null when it has none).
    /// </summary>
    public class SmartDetailHost
    {
        public SmartDetailHost(Element host, IHInfo hostInfo)
        {
            Host = host;
            HostInfo = hostInfo;
        }

        public Element Host { get; }

        public IHInfo HostInfo { get; set; }

        public void Persist()
        {
            HostInfo.PersistOn(Host);
        }

        /// <summary>
        /// False on a copy: the info it carries was made for the element it was copied from.
        /// </summary>
        public bool IsHostInfoIdEqualToHostElementId()
        {
            return HostInfo?.HostInfo?.UId == Host.UniqueId;
        }
    }
}
