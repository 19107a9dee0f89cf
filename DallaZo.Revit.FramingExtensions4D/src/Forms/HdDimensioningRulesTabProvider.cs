/*
 * Turns two boolean settings into the file name of a preview image and stores it as TabInnerImage.
 * The tag, caption and side image are set once in the constructor. RefreshTabImages is the only
 * place TabInnerImage is assigned, so it has to run again whenever those flags change.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class HdDimensioningRulesTabProvider : TreeViewTabProviderBase
    {
        public HdDimensioningRulesTabProvider()
        {
            TAG = "HDDimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HDDimensioningRulesSide.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            // A null settings makes the first property read throw; the empty catch swallows it and
            // TabInnerImage keeps its previous value.
            try
            {
                string imageName = "HDDimensioningRules";
                // "TL" is appended on every call, whatever PositioningRule holds, so every name
                // starts with "HDDimensioningRulesTL".
                imageName += "TL";
                if (settings.HostedOnlyTotalDimensionSteel)
                {
                    imageName += "TD";
                }
                // SL is appended after TD, so both flags set give "HDDimensioningRulesTLTDSL.png".
                if (settings.HostedLinesInGeometryArePrioritySteel)
                {
                    imageName += "SL";
                }
                // Four names can result after the base: TL, TLTD, TLSL and TLTDSL.
                imageName += ".png";
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + imageName;
            }
            catch { }
        }
    }
}
