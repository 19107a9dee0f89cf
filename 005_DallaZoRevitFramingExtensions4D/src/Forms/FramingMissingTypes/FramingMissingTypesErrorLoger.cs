using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes
{
    /// <summary>
    /// Collects the framing types that a configuration names and the project lacks, for the report.
    /// </summary>
    public static class FramingMissingTypesErrorLoger
    {
        public static List<AssemblyErrorLogItemFraming> LogItems { get; set; } = new List<AssemblyErrorLogItemFraming>();
    }
}
