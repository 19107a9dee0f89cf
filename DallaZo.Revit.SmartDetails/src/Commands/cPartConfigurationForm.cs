using Autodesk.Revit.Attributes;

namespace DallaZo.Revit.SmartDetails.Commands
{
    /// <summary>
    /// Runs, through Core, the configuration tree for the selected hosts.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cPartConfigurationForm : CoreActionCommand
    {
        public cPartConfigurationForm() : base("cPartConfigurationForm")
        {
        }
    }
}
