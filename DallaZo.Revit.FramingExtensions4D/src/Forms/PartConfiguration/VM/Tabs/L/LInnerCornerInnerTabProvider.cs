using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

using Ac.Mui;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L {
    /// <summary>
    /// L-connection tab for the inner corner of the inner sheathing. It uses the
    /// LConnectionTree_Tab2 images.
    /// </summary>
    public class LInnerCornerInnerTabProvider : MouseMoveChangeImageTabBase {
        public LInnerCornerInnerTabProvider() {
            this.TAG = "PartConnectionSettingsTab";
            this.DisplayName = Localization.GetString("globalCaptionInnerInnerSheating");
            this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\L\Inner-Corner-Inner-Sheating\";
            this.BaseImageName = "LConnectionTree_Tab2";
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
