using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the replacement of all configured IFC elements.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cReplaceIfcConfiguration : CoreActionCommand
    {
        public cReplaceIfcConfiguration() : base("cReplaceIfcConfiguration")
        {
        }
    }
}
