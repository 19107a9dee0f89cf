using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.Details;
using DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes;
using DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.LayeredConfigs
{
    public static class FrameDetailsConfigurationUtils
    {
        /// <summary>
        /// Logs each detail type the configuration names that the project lacks; true when none is
        /// missing.
        /// </summary>
        public static bool IsAllTypesValid(FrameDetailsConfiguration configuration, BeamTypesCahce details)
        {
            return FramingMissingTypesErrorLoger.LogMissingTypes(configuration, configuration.DetailTypes, details, null);
        }
    }
}
