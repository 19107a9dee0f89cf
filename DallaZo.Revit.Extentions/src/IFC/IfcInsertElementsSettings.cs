using System;
using DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.Revit.Extentions.IFC
{
    /// <summary>
    /// The types and systems the IFC replacement gives the new ducts and pipes, by name, kept in the
    /// tool's application-data folder. A name the model does not hold falls back to the first type.
    /// </summary>
    [Serializable]
    public class IfcInsertElementsSettings
    {
        private const string FileName = "IfcInsertElementsSettings.xml";

        public string DuctTypeName { get; set; }
        public string DuctSystemTypeName { get; set; }
        public string PipeTypeName { get; set; }
        public string PipeSystemTypeName { get; set; }

        public static IfcInsertElementsSettings Load()
        {
            return ApplicationData.DeserializeXml(typeof(IfcInsertElementsSettings), FileName) as IfcInsertElementsSettings ?? new IfcInsertElementsSettings();
        }

        public void Save()
        {
            ApplicationData.SerializeXml(this, FileName);
        }
    }
}
