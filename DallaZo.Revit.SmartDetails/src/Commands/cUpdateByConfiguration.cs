using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the update of the details by their saved configuration.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cUpdateByConfiguration : CoreActionCommand
    {
        public cUpdateByConfiguration() : base("cUpdateByConfiguration")
        {
        }
    }
}
