using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.StartUp
{
    public static class FramingStartupUtils
    {
        /// <summary>
        /// Has the framing failures preprocessor handle the failures of the transaction's commit.
        /// </summary>
        public static void InitFailureHandlingOptions(Transaction transaction)
        {
            transaction.SetFailureHandlingOptions(transaction.GetFailureHandlingOptions()
                .SetFailuresPreprocessor(new FramingFailuresPreprocessor()));
        }
    }
}
