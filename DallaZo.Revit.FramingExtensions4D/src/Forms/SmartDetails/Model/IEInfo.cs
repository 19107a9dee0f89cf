using Autodesk.Revit.DB;
using DallaZo.ElementUtils.PersistanceUtils;
using System;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// What an inserted detail keeps of its host: the host, the configuration and the insertion of
    /// the rule that placed it. It is persisted on the detail in extensible storage.
    /// </summary>
    public class IEInfo
    {
        private static readonly GeneralElementSchema<IEInfo> Persistance = new GeneralElementSchema<IEInfo>(
            new Guid("0C4D7E21-6A3B-4F58-B1E9-72D5A8C3F914"), "SmartDetails_InsertedElementInfo",
            "A smart detail's host and rule", nameof(IEInfo));

        /// <summary>
        /// The unique id of the host.
        /// </summary>
        public string HostGuid { get; set; }

        public string RuleInsatnceGUID { get; set; }

        public string ConfigurationName { get; set; }

        public ConfigurationNameAndGuid DetailsConfigurationId { get; set; }

        public InsertedElementHostInfo HostInfo { get; set; }

        /// <summary>
        /// The info persisted on the element, or null.
        /// </summary>
        public static IEInfo GetPersisted(Element element)
        {
            return element != null && Persistance.HasInfo(element) ? Persistance.Info : null;
        }

        public static bool HasIEINFOElementSchema(Element element)
        {
            return Persistance.HasInfo(element);
        }

        public void PersistOn(Element element)
        {
            Persistance.SaveInfo(element, this);
        }
    }
}
