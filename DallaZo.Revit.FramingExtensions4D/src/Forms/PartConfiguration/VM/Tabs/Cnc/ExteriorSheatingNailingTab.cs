/*
 * Builds the exterior sheathing nailing tab from four caller strings: two localization keys, each
 * passed with a second text, one for the tab caption and one for the group box caption. The image
 * folder and base name are fixed to the CNC nailing set before default images are requested.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using CncExportConfigHelper = DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig.AdvancedConfigVM;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class ExteriorSheatingNailingTab : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// Arguments come in key and text pairs: the first pair feeds DisplayName and the second
        /// feeds GroupBoxDisplayName, so swapping the pairs swaps the captions.
        /// </summary>
        public ExteriorSheatingNailingTab(string displayNameMlCode, string displayNameDefault,
            string groupBoxNameMlCode, string groupBoxNameDefault)
        {
            TAG = "ExteriorSheatingNailingTab";
            DisplayName = FramingLocalizationUtils.GetString(displayNameMlCode, displayNameDefault);
            GroupBoxDisplayName = FramingLocalizationUtils.GetString(groupBoxNameMlCode, groupBoxNameDefault);
            BaseImagePath =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\";
            BaseImageName = "CNC_Nailing_Tab1";

            SetDefaultImages();
        }

        public void RefreshTabImages(CncExportConfigHelper settings)
        { }
    }
}
