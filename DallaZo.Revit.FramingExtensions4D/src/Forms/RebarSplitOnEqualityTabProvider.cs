/*
 * Sets up the split-on-equality tab. Both its side image and its inner image file names are built
 * from TAG, so renaming TAG changes the image files both paths expect. RefreshTabImages reads a
 * single flag from the settings.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class RebarSplitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public RebarSplitOnEqualityTabProvider()
        {
            TAG = "DimRebarsJointDimensions";
            DisplayName = "Split Dimensions on Equality";
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\" + TAG + "Side.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string imageName = TAG;
                // With SplitDimensionsOnEquality set, the inner image becomes
                // "DimRebarsJointDimensionsJ.png". Otherwise it is "DimRebarsJointDimensions.png".
                if (settings.RebarsSplitOnEquality.SplitDimensionsOnEquality)
                {
                    imageName += "J";
                }
                imageName += ".png";
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + imageName;
            }
            catch { }
        }
    }
}
