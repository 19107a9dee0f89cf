/*
 * Builds the preview image name for the Dimensioning Rules tab from a single settings flag and
 * stores it as TabInnerImage, after the constructor has fixed the tag, caption and side image.
 * Only RefreshTabImages assigns TabInnerImage, so it must be called again after
 * HostedOnlyTotalDimensionConrete changes.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class HmDimensioningRulesTabProvider : TreeViewTabProviderBase
    {
        public HmDimensioningRulesTabProvider()
        {
            TAG = "HMDimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HMDimensioningRulesSide.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            // A null settings makes the flag read throw; the empty catch swallows it and
            // TabInnerImage stays as it was.
            try
            {
                string imageName = "HMDimensioningRules";
                // "TL" is appended on every call and only TD varies, so the only names are
                // "HMDimensioningRulesTL.png" and "HMDimensioningRulesTLTD.png".
                imageName += "TL";
                if (settings.HostedOnlyTotalDimensionConrete)
                {
                    imageName += "TD";
                }
                imageName += ".png";
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + imageName;
            }
            catch { }
        }
    }
}
