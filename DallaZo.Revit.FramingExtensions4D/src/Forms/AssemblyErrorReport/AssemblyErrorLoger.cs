using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.Revit.Extentions.Utilities;

namespace DallaZo.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    public enum ReportItemType
    {
        SettingAssemblyViewNameFailed,
        ViewDimensioningFailed
    }

    /// <summary>
    /// One entry of the assembly error report.
    /// </summary>
    public class AssemblyErrorLogItem
    {
        public ReportItemType Type { get; set; }
        public string ViewName { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Collects what went wrong while assemblies were made or updated, for the report shown at
    /// the end.
    /// </summary>
    public static class AssemblyErrorLoger
    {
        public static List<AssemblyErrorLogItem> LogItems { get; private set; } = new List<AssemblyErrorLogItem>();

        /// <summary>
        /// Starts a new report.
        /// </summary>
        public static void Init()
        {
            LogItems = new List<AssemblyErrorLogItem>();
        }

        public static void Log(ReportItemType type, View view, string message)
        {
            LogItems.Add(new AssemblyErrorLogItem { Type = type, ViewName = view?.Name, Message = message });
        }

        /// <summary>
        /// Shows what was logged since the last report, then starts a new one.
        /// </summary>
        public static void ShowReportIfHasAnyItems()
        {
            if (LogItems.Any())
            {
                MessageBoxUtilities.ShowMessage1(string.Join("\n", LogItems.Select(x => x.ViewName + ": " + x.Message)), System.Windows.Forms.MessageBoxIcon.Warning);
            }
            Init();
        }
    }
}
