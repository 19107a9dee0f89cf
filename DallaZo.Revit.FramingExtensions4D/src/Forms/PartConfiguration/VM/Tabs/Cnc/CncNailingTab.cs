/*
 * Sets up the CNC nailing tab with a fixed tag and a localized caption used for both the tab and
 * its group box. It assigns the CNC image folder and the nailing base name, then requests default
 * images.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using CncExportConfigHelper = DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig.AdvancedConfigVM;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class CncNailingTab : MouseMoveChangeImageTabBase
    {
        public CncNailingTab()
        {
            TAG = "CncNailingTab";
            // The same key feeds DisplayName and GroupBoxDisplayName, so both show one caption;
            // the second argument is an empty string.
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionSheathingCncNailing", "");
            GroupBoxDisplayName = FramingLocalizationUtils.GetString("globalCaptionSheathingCncNailing", "");
            BaseImagePath =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\";
            BaseImageName = "CNC_Nailing_Tab1";

            SetDefaultImages();
        }
    }
}
