using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

using Ac.Mui;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F {
    /// <summary>
    /// Tab for the start/end connection of the outer sheathing. It shares the
    /// PartConnectionSettingsTab tag with the other connection tabs.
    /// </summary>
    public class FreeStartEndOuter : MouseMoveChangeImageTabBase {
        public FreeStartEndOuter() {
            this.TAG = "PartConnectionSettingsTab";
            this.DisplayName = Localization.GetString("globalCaptionStartEndConnectionOuterSheathing");
            this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\EndConnection\Start-End-Connection-Outer\";
            this.BaseImageName = "EndConnectionTree_Tab2";
            // This must run after BaseImagePath and BaseImageName are set, since the paths are
            // built from them.
            this.SetDefaultImages();
        }

        /// <summary>
        /// Change the color settings of shape and the color image name when mouse is moved over corresponding UI
        /// </summary>
        /// <param name="settings"></param>
        public void RefreshTabImages(SheathingConfigurationVM settings) {

        }
    }
}
