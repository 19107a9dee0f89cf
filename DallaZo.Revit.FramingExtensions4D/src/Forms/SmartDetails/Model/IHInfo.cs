using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.ElementUtils.PersistanceUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// What a host keeps of the smart details inserted on it: the host it was made for, the
    /// details inserted by each configuration and the gravity point. It is persisted on the host in
    /// extensible storage, so a copied host carries the info of its original.
    /// </summary>
    public class IHInfo
    {
        private static readonly GeneralElementSchema<IHInfo> Persistance = new GeneralElementSchema<IHInfo>(
            new Guid("5B0E3F5A-8C1D-4E6B-9A2F-3D7C1E9B4A60"), "SmartDetails_InsertedHostInfo",
            "Smart details inserted on a host", nameof(IHInfo));

        /// <summary>
        /// Configurations read from hosts during one command, by host unique id; the commands
        /// drop it when they start, so each reads the configurations fresh.
        /// </summary>
        public static Dictionary<string, SmartDetailsConfiguration> SmartDetailsConfigurationXmlCache;

        public IHInfo()
        {
        }

        public IHInfo(Element host)
        {
            HostInfo = new InsertedElementHostInfo(host);
        }

        public InsertedElementHostInfo HostInfo { get; set; }

        public ElementGravityPoint ElementGravityPoint { get; set; }

        /// <summary>
        /// The details inserted by each configuration, in the order they were inserted.
        /// </summary>
        public List<InsertedSmartDetailsByConfig> InsertedSmartDetails { get; set; } = new List<InsertedSmartDetailsByConfig>();

        #region Persistance

        /// <summary>
        /// The info persisted on the element, or null.
        /// </summary>
        public static IHInfo GetPersisted(Element element)
        {
            return element != null && Persistance.HasInfo(element) ? Persistance.Info : null;
        }

        /// <summary>
        /// The element as a host, with the info persisted on it (null when it has none).
        /// </summary>
        public static SmartDetailHost GetPersisteDetailHost(Element element)
        {
            return new SmartDetailHost(element, GetPersisted(element));
        }

        public static bool HasExtendedData(Element element)
        {
            return Persistance.HasInfo(element);
        }

        public static void DeleteEntity(Element element)
        {
            Persistance.DeleteAllFrom(element);
        }

        public void PersistOn(Element element)
        {
            Persistance.SaveInfo(element, this);
        }

        #endregion

        #region Inserted details

        public List<InsertedSmartDetailsByConfig> GetAllInsertedConfigurations()
        {
            return InsertedSmartDetails;
        }

        public bool HasAnyConfigurationsInserted()
        {
            return InsertedSmartDetails.Count > 0;
        }

        /// <summary>
        /// The record of the configuration inserted first, or null when none was.
        /// </summary>
        public InsertedSmartDetailsByConfig GetDefaulInsertedConfig()
        {
            return InsertedSmartDetails.FirstOrDefault();
        }

        /// <summary>
        /// The configuration inserted first, or null when none was.
        /// </summary>
        public SmartDetailsConfiguration GetDefaultSmartDetailsConfigutationFromHost()
        {
            return GetDefaulInsertedConfig()?.SmartDetailsConfiguration;
        }

        /// <summary>
        /// Whether details of the configuration (by its GUID) were inserted on the host.
        /// </summary>
        public bool HasDetailsWithConfiguration(SmartDetailsConfiguration configuration)
        {
            return GetInsertedSmartDetailsByConfig(configuration) != null;
        }

        public InsertedSmartDetailsByConfig GetInsertedSmartDetailsByConfig(ConfigurationNameAndGuid configurationId)
        {
            return InsertedSmartDetails.Find(x => x.SmartDetailsConfiguration?.GUID == configurationId?.GUID);
        }

        public InsertedSmartDetailsByConfig GetInsertedSmartDetailsByConfig(SmartDetailsConfiguration configuration)
        {
            return InsertedSmartDetails.Find(x => x.SmartDetailsConfiguration?.GUID == configuration?.GUID);
        }

        /// <summary>
        /// The configuration whose details include the element.
        /// </summary>
        public InsertedSmartDetailsByConfig GetInsertedSmartDetailsByConfig(Element detail)
        {
            return InsertedSmartDetails.Find(x => x.InsertedElementsToHost.Any(r => r.InsertedElementGUIDS.Contains(detail.UniqueId)));
        }

        /// <summary>
        /// Empties every configuration's record of inserted details; the configurations stay.
        /// </summary>
        public void ClearInsertedElements()
        {
            InsertedSmartDetails.ForEach(x => x.InsertedElementsToHost.Clear());
        }

        public void ClearSmartDetailsConfigutations()
        {
            InsertedSmartDetails.Clear();
        }

        /// <summary>
        /// Keeps the record in its place, so the insert order is retained, with no details and the
        /// configuration given.
        /// </summary>
        public void ClearInsertedSmartDetailsRecord(InsertedSmartDetailsByConfig inserted, SmartDetailsConfiguration configuration)
        {
            inserted.InsertedElementsToHost.Clear();
            inserted.SmartDetailsConfiguration = configuration;
        }

        public void RemoveInsertedSmartDetailsRecord(InsertedSmartDetailsByConfig inserted)
        {
            InsertedSmartDetails.Remove(inserted);
        }

        /// <summary>
        /// Deletes the details of every configuration recorded on the host. A detail that is a
        /// host of details itself is handed to deleteHostElement first.
        /// </summary>
        public static void DeleteInsertedElementsFromHost(SmartDetailHost host, Action<SmartDetailHost> deleteHostElement)
        {
            foreach (InsertedSmartDetailsByConfig inserted in host.HostInfo.InsertedSmartDetails)
            {
                DeleteElementOfInsertedConfiguration(inserted, host.Host.Document, deleteHostElement);
            }
        }

        /// <summary>
        /// Deletes the details recorded for one configuration. A detail that is a host of details
        /// itself is handed to deleteHostElement first.
        /// </summary>
        public static void DeleteElementOfInsertedConfiguration(InsertedSmartDetailsByConfig inserted, Document doc, Action<SmartDetailHost> deleteHostElement)
        {
            foreach (Element detail in inserted.GetInsertedDetails(doc).Where(HasExtendedData))
            {
                deleteHostElement(GetPersisteDetailHost(detail));
            }
            inserted.InsertedElementsToHost.ForEach(x => DocumentUtils.DeleteElements(doc, x.InsertedElementGUIDS));
        }

        #endregion
    }
}
