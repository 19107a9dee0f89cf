/*
 * Creates the nailers position marking tab with a fixed tag, a localized caption, and its own
 * nailers marking image base name in the CNC folder. Default images are requested after both image
 * settings are assigned.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using CncExportConfigHelper = DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig.AdvancedConfigVM;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class NailersMarkingConfigTabProvider : MouseMoveChangeImageTabBase
    {
        public NailersMarkingConfigTabProvider()
        {
            TAG = "NailersMarkingConfigTab";

            // The key is resolved through FramingLocalizationUtils with the English text as the
            // second argument.
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionNailersMarking", "Position Marking");
            BaseImagePath =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\";
            BaseImageName = "NailersMarking_Tab";

            SetDefaultImages();
        }

        public void RefreshTabImages(CncExportConfigHelper settings)
        { }
    }
}
