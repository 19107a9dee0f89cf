using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    /// <summary>
    /// What went wrong while assemblies and their views were made, for the report.
    /// </summary>
    public static class AssemblyErrorLoger
    {
        public static List<AssemblyErrorLogItem> LogItems { get; set; } = new List<AssemblyErrorLogItem>();

        public static void Log(ReportItemType type, Element element, string message)
        {
            LogItems.Add(new AssemblyErrorLogItem { Type = type, ElementId = element?.Id, Message = message });
        }
    }

    public class AssemblyErrorLogItem
    {
        public ReportItemType Type { get; set; }
        public ElementId ElementId { get; set; }
        public string Message { get; set; }
    }

    public enum ReportItemType
    {
        SettingAssemblyViewNameFailed
    }
}
