using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the delete of the details whose host is gone.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cDeleteAllDetailsWithoutHost : CoreActionCommand
    {
        /// <summary>
        /// The key is the one of its case in Core, "DeleteAllWithoutHost", not the class name.
        /// </summary>
        public cDeleteAllDetailsWithoutHost() : base("DeleteAllWithoutHost")
        {
        }
    }
}
