/*
 * Creates an element identification tab for the CNC export side, using the same caption key and
 * marking image set. RefreshTabImages takes the advanced export settings type through the
 * CncExportConfigHelper alias.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using CncExportConfigHelper = DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig.AdvancedConfigVM;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class ElementNamingConfigTab : MouseMoveChangeImageTabBase
    {
        public ElementNamingConfigTab()
        {
            TAG = "ElementIdNameConfigTab";

            DisplayName = FramingLocalizationUtils.GetString("globalCaptionElementIdentification", "Element Identification");
            BaseImagePath =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\";
            BaseImageName = "CNC_Mark_Tab";

            // Comes after the folder and base name are set, so the call sees both assigned values.
            SetDefaultImages();
        }

        public void RefreshTabImages(CncExportConfigHelper settings)
        { }
    }
}
