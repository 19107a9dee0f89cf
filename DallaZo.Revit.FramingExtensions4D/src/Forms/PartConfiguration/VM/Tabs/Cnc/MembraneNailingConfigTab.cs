/*
 * Creates the membrane nailing tab with a fixed tag, a localized caption, and the membrane nailing
 * images from the CNC folder. Default images are requested once the folder and base name are
 * assigned.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using CncExportConfigHelper = DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig.AdvancedConfigVM;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class MembraneNailingConfigTab : MouseMoveChangeImageTabBase
    {
        public MembraneNailingConfigTab()
        {
            TAG = "MembraneNailingConfigTab";

            // Looks up the caption by key, passing the English text as the second argument.
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionMembraneNailing", "Membrane Nailing");
            BaseImagePath =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\";
            BaseImageName = "MembraneNailing_Tab";

            SetDefaultImages();
        }

        public void RefreshTabImages(CncExportConfigHelper settings)
        { }
    }
}
