/*
 * Chooses between two preview images for the split-on-equality tab from one boolean inside the
 * settings' HostedSteelSplitOnEquality object. The constructor sets the tag, caption and side
 * image once. RefreshTabImages reassigns only TabInnerImage, so it must be rerun after that flag
 * changes.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class HdSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public HdSlitOnEqualityTabProvider()
        {
            TAG = "HDSlitOnEquality";
            DisplayName = "Split Dimensions on Equality";
            // The side image takes the HDJointDimensions base used for the preview, not the
            // HDSlitOnEquality tag, so these names are tied together rather than to TAG.
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HDJointDimensionsSide.png";
        }

        /// <summary>
        /// The preview is "HDJointDimensions.png", or "HDJointDimensionsJ.png" when splitting is
        /// on. If HostedSteelSplitOnEquality is null, the catch leaves TabInnerImage at its
        /// previous value.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string imageName = "HDJointDimensions";
                if (settings.HostedSteelSplitOnEquality.SplitDimensionsOnEquality)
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
