using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the delete of every detail of the selected hosts.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cDeleteAllInserted : CoreActionCommand
    {
        public cDeleteAllInserted() : base("cDeleteAllInserted")
        {
        }
    }
}
