/*
 * Sets up a tree-view tab whose side image is fixed and whose inner image is picked from the
 * steel-detail visibility flags in the settings each time RefreshTabImages is called. The
 * constructor sets TAG, DisplayName and the outer image. A refresh replaces only TabInnerImage.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class HdCommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public HdCommonDimensioningInViewTabProvider()
        {
            TAG = "HDCommonDimensioningInView";
            DisplayName = "Common Dimensioning In View";
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HDCommonDimensioningSide.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string imageName = "HDCommonDimensioning";
                // Letters are appended in a fixed F, S, B order, so Front and Back give
                // "HDCommonDimensioningFB.png" and no flags give "HDCommonDimensioning.png".
                if (settings.VisibilitySteelDetails.Front)
                {
                    imageName += "F";
                }
                if (settings.VisibilitySteelDetails.Side)
                {
                    imageName += "S";
                }
                if (settings.VisibilitySteelDetails.Back)
                {
                    imageName += "B";
                }
                imageName += ".png";
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + imageName;
            }
            catch { }
        }
    }
}
