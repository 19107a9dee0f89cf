using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// An inserted detail with its host and the configuration's record of it on the host.
    /// </summary>
    public class InsertedDetailAndHost
    {
        public InsertedDetailAndHost(IEInfo detailInfo, SmartDetailHost detailHostInfo, InsertedSmartDetailsByConfig detailsInsertionGroupInHost, Element detail, SmartDetailHost detailAsHost)
        {
            DetailInfo = detailInfo;
            DetailHostInfo = detailHostInfo;
            DetailsInsertionGroupInHost = detailsInsertionGroupInHost;
            Detail = detail;
        }

        /// <summary>
        /// The info persisted on the detail; null for a detail copied without it.
        /// </summary>
        public IEInfo DetailInfo { get; }

        public SmartDetailHost DetailHostInfo { get; }

        public InsertedSmartDetailsByConfig DetailsInsertionGroupInHost { get; }

        public Element Detail { get; }

        /// <summary>
        /// The host's record of the rule insertion that placed the detail, or null.
        /// </summary>
        public InsertedRulesList GetDetailRuleInHost()
        {
            return DetailsInsertionGroupInHost?.InsertedElementsToHost.Find(x => x.InsertedElementGUIDS.Contains(Detail.UniqueId));
        }
    }
}
