using Ac;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs {
    /// <summary>
    /// Tab for the free end connection at the start. Its images come from the Free-End-Outer-Inner
    /// folder.
    /// </summary>
    public class FreeEndStartTabProvider : MouseMoveChangeImageTabBase {
        public FreeEndStartTabProvider() {
            this.TAG = "PartConnectionSettingsTab";
            this.DisplayName = Classes.Utils.FramingLocalizationUtils.GetString("globalCaptionFreeEndConnectionSheathing", "");
            this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\EndConnection\Free-End-Outer-Inner\";
            this.BaseImageName = "EndConnectionTree_Tab3";
            // This must follow the path and name assignments, since it builds the image paths from
            // them.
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
