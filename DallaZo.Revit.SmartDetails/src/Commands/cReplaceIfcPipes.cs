using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the replacement of IFC pipes.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cReplaceIfcPipes : CoreActionCommand
    {
        public cReplaceIfcPipes() : base("cReplaceIfcPipes")
        {
        }
    }
}
