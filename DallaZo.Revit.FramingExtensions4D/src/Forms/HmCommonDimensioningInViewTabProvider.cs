/*
 * Sets up a tree-view tab with a fixed side image and an inner image chosen from the
 * concrete-detail visibility flags whenever RefreshTabImages runs. Each refresh rebuilds the inner
 * image name from its base, so earlier flag states leave no trace.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class HmCommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public HmCommonDimensioningInViewTabProvider()
        {
            TAG = "HMCommonDimensioning";
            DisplayName = "Common Dimensioning In View";
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HMCommonDimensioningSide.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string imageName = "HMCommonDimensioning";
                // Flags are appended in F, S, B order: Side alone yields
                // "HMCommonDimensioningS.png", and all three yield "HMCommonDimensioningFSB.png".
                if (settings.VisibilityConcreteDetails.Front)
                {
                    imageName += "F";
                }
                if (settings.VisibilityConcreteDetails.Side)
                {
                    imageName += "S";
                }
                if (settings.VisibilityConcreteDetails.Back)
                {
                    imageName += "B";
                }
                imageName += ".png";
                // The image is assigned only after the name is complete. If reading the settings
                // throws, the exception is caught before this line and the previous inner image
                // stays.
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + imageName;
            }
            catch { }
        }
    }
}
