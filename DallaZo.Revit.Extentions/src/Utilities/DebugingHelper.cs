using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.Utilities
{
    /// <summary>
    /// What a running command works on, kept to look at while debugging.
    /// </summary>
    public static class DebugingHelper
    {
        public static Document CurrentDocument { get; set; }
    }
}
