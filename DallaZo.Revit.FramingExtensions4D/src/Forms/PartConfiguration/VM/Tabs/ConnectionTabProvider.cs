using Ac.Mui;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs {
    /// <summary>
    /// T-connection tab. Hovering the T1 and T2 entries switches to the _T1 and _T2 images.
    /// </summary>
    public class ConnectionTabProvider : MouseMoveChangeImageTabBase {
        public ConnectionTabProvider() {
            this.TAG = "PartConnectionSettingsTab";
			this.DisplayName = Localization.GetString("globalCaptionTConnectionInnerSheating");
            this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\T\";
            this.BaseImageName = "TConnectionTree_Tab1";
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
