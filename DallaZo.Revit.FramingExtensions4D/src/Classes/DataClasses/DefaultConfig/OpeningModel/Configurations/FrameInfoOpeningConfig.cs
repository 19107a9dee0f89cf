using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB.Structure;
using DallaZo.Repository.Configuration.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes;
using DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations
{
    /// <summary>
    /// An opening configuration kept as a file beside its framing configuration: the framing types
    /// of its layers.
    /// </summary>
    public class FrameInfoOpeningConfig : IXmlConfigurationBase
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();
        public string ConfigurationName { get; set; } = "";
        public bool IsValid { get; set; } = true;

        public List<SerializedType> LayeredTypes { get; set; } = new List<SerializedType>();

        public string GetFullPath(FrameConfigurationData data)
        {
            return Path.Combine(data.OpeningConfigurationsFolder, ConfigurationName + ".xml");
        }

        /// <summary>
        /// Logs each type of the layers that the project lacks; true when none is missing.
        /// </summary>
        public bool IsAllOpeningTypesValid(StructuralMaterialType materialType, BeamTypesCahce beams, string fullPath)
        {
            return FramingMissingTypesErrorLoger.LogMissingTypes(this, LayeredTypes, beams, null);
        }
    }
}
