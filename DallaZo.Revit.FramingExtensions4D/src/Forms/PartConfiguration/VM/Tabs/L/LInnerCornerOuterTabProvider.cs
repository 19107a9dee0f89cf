using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

using Ac.Mui;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L {
    /// <summary>
    /// L-connection tab for the inner corner of the outer sheathing. It uses the
    /// LConnectionTree_Tab4 images.
    /// </summary>
    public class LInnerCornerOuterTabProvider : MouseMoveChangeImageTabBase {
        public LInnerCornerOuterTabProvider() {
            this.TAG = "PartConnectionSettingsTab";
            this.DisplayName = Localization.GetString("globalCaptionInnerOuterSheating");
            this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\L\Inner-Corner-Outer-Sheating\";
            this.BaseImageName = "LConnectionTree_Tab4";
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
