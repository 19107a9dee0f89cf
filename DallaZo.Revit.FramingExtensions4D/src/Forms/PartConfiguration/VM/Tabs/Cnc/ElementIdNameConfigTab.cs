/*
 * Creates the element identification tab with a fixed tag, a localized caption and the CNC marking
 * image set. SetDefaultImages is called after the image folder and base name are assigned.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class ElementIdNameConfigTab : MouseMoveChangeImageTabBase
    {
        public ElementIdNameConfigTab()
        {
            TAG = "ElementIdNameConfigTab";

            // The caption is looked up by key, with the English text passed as the second
            // argument.
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionElementIdentification", "Element Identification");
            BaseImagePath =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\";
            BaseImageName = "CNC_Mark_Tab";

            SetDefaultImages();
        }

        public void RefreshTabImages(SheathingConfigurationVM settings)
        { }
    }
}
