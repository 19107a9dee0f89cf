using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using DallaZo.Utilities.SerializationUtils;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// A smart-details configuration: the rules by which details are placed on hosts of one
    /// category. It is kept as an XML file and edited in the configuration tree, whose tabs refresh
    /// their pictures from it.
    /// </summary>
    public class SmartDetailsConfiguration
    {
        public string ConfigurationName { get; set; } = "";

        /// <summary>
        /// Tells the configuration from others of the same name.
        /// </summary>
        public string GUID { get; set; } = "";

        public List<SDRule> Rules { get; set; } = new List<SDRule>();

        public List<SDRule> GetAllConfigRules()
        {
            return Rules;
        }

        /// <summary>
        /// The configuration a host keeps after the details of one of its rules were deleted by
        /// selection: the rule (the one with the same settings) inserts no more details, so an
        /// update does not bring them back.
        /// </summary>
        public static SmartDetailsConfiguration MergeConfigurationsAfterDeleteBySelected(SDRule deletedRule, SmartDetailsConfiguration configuration)
        {
            string deleted = Serializer.SerializeXmlToString(deletedRule);
            configuration.GetAllConfigRules()
                .FindAll(x => Serializer.SerializeXmlToString(x) == deleted)
                .ForEach(x => x.DetailSettings.InsertDetails = false);
            return configuration;
        }
    }
}
