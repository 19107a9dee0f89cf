using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Library
{
    /// <summary>
    /// The transaction the framing configuration window works in while it is open.
    /// </summary>
    public static class GlobalTransaction
    {
        public static Transaction Transaction;
    }
}
