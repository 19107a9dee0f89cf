using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the update of the details on the selected hosts.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cUpdateElements : CoreActionCommand
    {
        public cUpdateElements() : base("cUpdateElements")
        {
        }
    }
}
