using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

using Ac.Mui;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F {
    /// <summary>
    /// Tab for the free end connection at the end. Its hover images come from the
    /// Free-End-End-Outer-Inner folder.
    /// </summary>
    public class FreeEndEndTabProvider : MouseMoveChangeImageTabBase {
        public FreeEndEndTabProvider() {
            this.TAG = "PartConnectionSettingsTab";
            this.DisplayName = Localization.GetString("globalCaptionFreeEndEndConnectionSheathing");
            this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\EndConnection\Free-End-End-Outer-Inner\";
            this.BaseImageName = "EndConnectionTree_Tab4";
            // This must run after BaseImagePath and BaseImageName are set, since it builds the
            // image paths from them.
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
