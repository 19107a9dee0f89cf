using DallaZo.Revit.FramingExtensions4D.Config;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// What a frame takes from its configuration as a whole: its kind and the tools' settings.
    /// </summary>
    public class CommonWallFrameInfo
    {
        public ConfigurationType ConfigurationType { get; set; }
        public ToolsSettings ToolsSettings { get; set; } = new ToolsSettings();
    }

    public class ToolsSettings
    {
        /// <summary>
        /// Lets wood members' sizes be given by formulas.
        /// </summary>
        public bool EnableFormulasForWoodElements { get; set; }
    }
}
