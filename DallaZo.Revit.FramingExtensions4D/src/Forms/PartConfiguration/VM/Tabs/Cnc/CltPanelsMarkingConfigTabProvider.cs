/*
 * Sets up a CNC marking tab for CLT panels whose tag and caption come from the caller. It points
 * its images at the CNC tab resource folder with a fixed base name, then asks the base class for
 * default images.
 */
using System.Windows;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class CltPanelsMarkingConfigTabProvider : MouseMoveChangeImageTabBase
    {
        public CltPanelsMarkingConfigTabProvider(string tagName, string displayName)
        {
            TAG = tagName;

            DisplayName = displayName;
            BaseImagePath =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\";
            BaseImageName = "MembraneNailing_Tab";

            // Runs last, after BaseImagePath and BaseImageName are assigned; moving it earlier
            // would call it before those values exist.
            SetDefaultImages();
        }

        public void RefreshTabImages(MarkingConfigVM settings)
        { }
    }
}
