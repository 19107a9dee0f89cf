using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using DallaZo.Repository.Configuration.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes;
using DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// A framing configuration: the framing types of its members and the detail types it places.
    /// </summary>
    public class FrameConfigurationInfo : IXmlConfigurationBase
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();
        public string ConfigurationName { get; set; } = "";
        public bool IsValid { get; set; } = true;

        public List<CommonTypeInfoBase> MemberTypes { get; set; } = new List<CommonTypeInfoBase>();
        public List<CommonTypeInfoBase> DetailTypes { get; set; } = new List<CommonTypeInfoBase>();

        /// <summary>
        /// Logs each type the configuration names that the project lacks: the member types looked
        /// up among the framing types, the detail types among the details. True when none is
        /// missing.
        /// </summary>
        public bool IsAllTypesValid(Document doc, BeamTypesCahce beams, BeamTypesCahce details)
        {
            bool membersValid = FramingMissingTypesErrorLoger.LogMissingTypes(this, MemberTypes, beams, doc);
            return FramingMissingTypesErrorLoger.LogMissingTypes(this, DetailTypes, details, doc) && membersValid;
        }
    }

    /// <summary>
    /// Where a framing configuration's opening configurations are kept.
    /// </summary>
    public class FrameConfigurationData
    {
        public string OpeningConfigurationsFolder { get; set; } = "";
    }
}
