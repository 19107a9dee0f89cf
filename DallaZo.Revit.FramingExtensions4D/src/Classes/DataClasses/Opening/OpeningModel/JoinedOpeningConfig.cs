using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.Structure;
using DallaZo.CommonControls.Filtering.Implementations.Persistance;
using DallaZo.Repository.Configuration.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes;
using DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.Opening.OpeningModel
{
    /// <summary>
    /// The configuration of openings framed together: the framing types of their members.
    /// </summary>
    public class JoinedOpeningConfig : IXmlConfigurationBase
    {
        public string GUID { get; set; } = Guid.NewGuid().ToString();
        public string ConfigurationName { get; set; } = "";
        public bool IsValid { get; set; } = true;

        public List<CommonTypeInfoBase> MemberTypes { get; set; } = new List<CommonTypeInfoBase>();

        /// <summary>
        /// Logs each member type that the project lacks; true when none is missing.
        /// </summary>
        public bool IsAllOpeningTypesValid(StructuralMaterialType materialType, BeamTypesCahce beams, TypesFilter typesFilter)
        {
            return FramingMissingTypesErrorLoger.LogMissingTypes(this, MemberTypes, beams, null);
        }
    }
}
