/*
 * Keeps a details configuration for XML: a fresh GUID per instance, a name, a validity flag and
 * the detail types that FrameDetailsConfigurationUtils.IsAllTypesValid checks against the project.
 */
using System;
using System.Collections.Generic;
using DallaZo.Repository.Configuration.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.Details
{
    /// <summary>
    /// A configuration of the details placed on framing members: their types.
    /// </summary>
    public class FrameDetailsConfiguration : IXmlConfigurationBase
    {
        /// <summary>
        /// A new instance draws its own GUID here; a value set through the setter, such as a loaded
        /// one, replaces it.
        /// </summary>
        public string GUID { get; set; } = Guid.NewGuid().ToString();
        public string ConfigurationName { get; set; } = "";
        public bool IsValid { get; set; } = true;

        public List<CommonTypeInfoBase> DetailTypes { get; set; } = new List<CommonTypeInfoBase>();
    }
}
