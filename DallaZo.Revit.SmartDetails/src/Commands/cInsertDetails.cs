using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the insert dialog for the selected hosts.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cInsertDetails : CoreActionCommand
    {
        public cInsertDetails() : base("cInsertDetails")
        {
        }
    }
}
