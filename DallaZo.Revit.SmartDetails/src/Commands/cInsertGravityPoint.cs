using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the insert of gravity points on the selected elements.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cInsertGravityPoint : CoreActionCommand
    {
        public cInsertGravityPoint() : base("cInsertGravityPoint")
        {
        }
    }
}
