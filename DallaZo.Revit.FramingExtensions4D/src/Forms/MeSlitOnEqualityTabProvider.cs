/*
 * Chooses between two preview images for the split-on-equality tab from one boolean inside the
 * settings' MainElementSplitOnEquality object. The tag, caption and side image are fixed in the
 * constructor. RefreshTabImages changes only TabInnerImage and must be called again after that
 * flag changes.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class MeSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public MeSlitOnEqualityTabProvider()
        {
            TAG = "MESlitOnEquality";
            DisplayName = "Split Dimensions on Equality";
            // Unlike the HD and HM variants, the image names carry no prefix: the side image is
            // JointDimensionsSide.png, and neither it nor the previews follow the MESlitOnEquality
            // tag.
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\JointDimensionsSide.png";
        }

        /// <summary>
        /// The preview is "JointDimensions.png", or "JointDimensionsJ.png" when splitting is on. If
        /// MainElementSplitOnEquality is null, the catch leaves TabInnerImage at its previous
        /// value.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string imageName = "JointDimensions";
                if (settings.MainElementSplitOnEquality.SplitDimensionsOnEquality)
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
