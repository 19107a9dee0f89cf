/*
 * Tab provider for the outer sheathing page of the additional opening offset settings; it shares
 * its tag and image folder with the inner page but uses the Tab2 images.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using DallaZo.Utilities;
using Ac;
using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout {
    public class AdditionalOpeningOffsetOutterTabProvider : MouseMoveChangeImageTabBase {
        public AdditionalOpeningOffsetOutterTabProvider() {
            this.TAG = "AdditionalOpeningOffsetTab";
            this.DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating", "");
            this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\SheathingLayout\";
            this.BaseImageName = "Sheathing_LayoutTree_Tab2";
            // Called last since it reads BaseImagePath and BaseImageName; when the host is not a
            // floor and IsSteelTool is false, the defaults resolve to
            // Sheathing_LayoutTree_Tab2_2D.png and Sheathing_LayoutTree_Tab2_3D.png.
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
