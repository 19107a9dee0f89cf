using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// Names a configuration; its GUID tells it from others of the same name.
    /// </summary>
    public class ConfigurationNameAndGuid
    {
        public ConfigurationNameAndGuid()
        {
        }

        public ConfigurationNameAndGuid(SmartDetailsConfiguration configuration)
        {
            ConfigurationName = configuration.ConfigurationName;
            GUID = configuration.GUID;
        }

        public string ConfigurationName { get; set; }

        public string GUID { get; set; }
    }
}
