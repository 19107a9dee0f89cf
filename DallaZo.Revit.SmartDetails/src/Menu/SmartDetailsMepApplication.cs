using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

namespace DallaZo.Revit.SmartDetails.Menu
{
    /// <summary>
    /// The MEP hangers edition as Revit starts it (its own .addin manifest names this class): the
    /// same add-in, its edition set before the ribbon is made.
    /// </summary>
    public class SmartDetailsMepApplication : SmartDetailsApplication
    {
        public override Result OnStartup(UIControlledApplication application)
        {
            SmartDetailsGlobalSettings.SmartDetailsToolType = SmartDetailsToolType.MepHangers;
            return base.OnStartup(application);
        }
    }
}
