/*
 * Creates the sheathing trimming tab with a fixed tag, a localized caption, and the sheathing
 * trimming images from the CNC folder. Default images are requested after the folder and base name
 * are set.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using CncExportConfigHelper = DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig.AdvancedConfigVM;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class SheetingTrimmingConfigTab : MouseMoveChangeImageTabBase
    {
        public SheetingTrimmingConfigTab()
        {
            TAG = "SheetingTrimmingConfigTab";

            // The caption key is resolved through FramingLocalizationUtils with the English text
            // as the second argument.
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionSheetingTrimming",
                "Sheathing Trimming");
            BaseImagePath =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\";
            BaseImageName = "SheathingTrimming_Tab";

            SetDefaultImages();
        }

        public void RefreshTabImages(CncExportConfigHelper settings)
        { }
    }
}
