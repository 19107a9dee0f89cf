/*
 * Sets up the smart-dimensioning tab with a localized caption. Both of its images are fixed as
 * pack URIs when the tab is constructed.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using Ac.Mui;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class SmartDimensioningTabProvider : TreeViewTabProviderBase
    {
        public SmartDimensioningTabProvider()
        {
            TAG = "SmartDimensioningTabTemplate";
            DisplayName = Localization.GetString("globalCaptionSmartDimensions");
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\SmartDimensionsSide.png";
            TabInnerImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\Tabs\SmartDimensionsBottom.png";
        }

        /// <summary>
        /// Does nothing, so unlike the other tab providers here, the settings never change this
        /// tab's images and the constructor's TabInnerImage stays in place.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
        }
    }
}
