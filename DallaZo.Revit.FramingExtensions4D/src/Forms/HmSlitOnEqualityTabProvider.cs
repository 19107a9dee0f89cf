/*
 * Chooses between two preview images for the split-on-equality tab from one boolean inside the
 * settings' HostedConcreteSplitOnEquality object. The constructor sets the tag, caption and side
 * image once. RefreshTabImages reassigns only TabInnerImage and has to be rerun whenever that flag
 * changes.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class HmSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public HmSlitOnEqualityTabProvider()
        {
            TAG = "HMSlitOnEquality";
            DisplayName = "Split Dimensions on Equality";
            // The side image uses the HMJointDimensions base shared with the preview names, not
            // the HMSlitOnEquality tag.
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HMJointDimensionsSide.png";
        }

        /// <summary>
        /// The preview is "HMJointDimensions.png", or "HMJointDimensionsJ.png" when splitting is
        /// on. If HostedConcreteSplitOnEquality is null, the catch leaves TabInnerImage at its
        /// previous value.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string imageName = "HMJointDimensions";
                if (settings.HostedConcreteSplitOnEquality.SplitDimensionsOnEquality)
                {
                    imageName += "J";
                }
                imageName += ".png";
                // TabInnerImage is a relative path, while TabOutterImage is an absolute pack URI
                // into the assembly, so the two are written in different forms.
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + imageName;
            }
            catch { }
        }
    }
}
