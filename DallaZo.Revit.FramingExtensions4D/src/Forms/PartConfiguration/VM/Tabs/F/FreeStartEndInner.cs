using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

using Ac.Mui;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F {
    /// <summary>
    /// Tab for the start/end connection of the inner sheathing. It shares the
    /// PartConnectionSettingsTab tag.
    /// </summary>
    public class FreeStartEndInner : MouseMoveChangeImageTabBase {
        public FreeStartEndInner() {
            this.TAG = "PartConnectionSettingsTab";
            this.DisplayName = Localization.GetString("globalCaptionStartEndConnectionInnerSheathing");
            this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\EndConnection\Start-End-Connection-Inner\";
            this.BaseImageName = "EndConnectionTree_Tab1";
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
