using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the replacement of IFC ducts.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cReplaceIfcDucts : CoreActionCommand
    {
        public cReplaceIfcDucts() : base("cReplaceIfcDucts")
        {
        }
    }
}
