using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the delete of the selected details.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cDeleteBySelected : CoreActionCommand
    {
        public cDeleteBySelected() : base("cDeleteBySelected")
        {
        }
    }
}
