/*
 * Builds the interior sheathing nailing tab from caller-supplied localization keys and texts for
 * the tab and group box captions. It shares the CNC nailing image folder and base name with the
 * exterior tab, and requests default images after setting them.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using CncExportConfigHelper = DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig.AdvancedConfigVM;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class InteriorSheatingNailingTab : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// The first key and text pair becomes DisplayName and the second becomes
        /// GroupBoxDisplayName; each key is resolved through FramingLocalizationUtils.GetString.
        /// </summary>
        public InteriorSheatingNailingTab(string displayNameMlCode, string displayNameDefault,
            string groupBoxNameMlCode, string groupBoxNameDefault)
        {
            TAG = "InteriorSheatingNailingTab";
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
