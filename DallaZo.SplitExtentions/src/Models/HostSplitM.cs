using DallaZo.GeometryAnalyzer.HostModel;

namespace DallaZo.SplitExtentions.Models
{
    /// <summary>
    /// A host the user picked for splitting or framing, with its faces.
    /// </summary>
    public class HostSplitM
    {
        public HostSplitM(HostM hostModel)
        {
            HostModel = hostModel;
        }

        public HostM HostModel { get; }
    }

    /// <summary>
    /// Hosts whose picked faces meet.
    /// </summary>
    public class ConnectedHostSplitModels
    {
        public ConnectedHostSplitModels(params HostSplitM[] hosts)
        {
            Hosts = hosts;
        }

        public HostSplitM[] Hosts { get; }
    }
}
