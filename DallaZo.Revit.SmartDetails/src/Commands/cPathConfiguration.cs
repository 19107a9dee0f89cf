using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the window of the configuration paths.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cPathConfiguration : CoreActionCommand
    {
        public cPathConfiguration() : base("cPathConfiguration")
        {
        }
    }
}
