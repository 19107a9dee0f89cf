/*
 * Sets up the Custom Joins tab of the part configuration form, tagged CustomJoinTab, and points
 * its hover images at the CNC tab image folder before loading the default images.
 */
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel {
    public class CustomJoinVmTabProvider : MouseMoveChangeImageTabBase {
        public CustomJoinVmTabProvider() {
            TAG = "CustomJoinTab";
            DisplayName = "Custom Joins";
            GroupBoxDisplayName = "Custom Joins";
            BaseImagePath = @"..\Resources\Images\Tabs\CNC\";
            BaseImageName = "CNC_Nailing_Tab1";
            SetDefaultImages();
        }
    }
}
