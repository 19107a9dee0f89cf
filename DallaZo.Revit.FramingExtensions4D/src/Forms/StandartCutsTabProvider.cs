/*
 * Sets up the standard-cuts tab. On each RefreshTabImages call, it builds the inner image name
 * from the positioning rule followed by the cut-joining options. The name is rebuilt from its base
 * every time, so only the current settings matter.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class StandartCutsTabProvider : TreeViewTabProviderBase
    {
        public StandartCutsTabProvider() 
        {
            TAG = "StandartCuts";
            DisplayName = "StandardCuts";
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\StandartCutsSide.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string imageName = "StandartCuts";
                // Only TotalLength adds "TL" and only NoRule adds "NS". Other rules add nothing.
                if (settings.PositioningRule == DimensionPositioningRules.TotalLength)
                {
                    imageName += "TL";
                }
                else if (settings.PositioningRule == DimensionPositioningRules.NoRule)
                {
                    imageName += "NS";
                }
                // Joining all cuts takes precedence: when JoinStandartAndNonStandartCuts is true,
                // JoinStandartCuts is not read. So NoRule with both true gives
                // "StandartCutsNSJALL.png", and TotalLength with only JoinStandartCuts gives
                // "StandartCutsTLJ.png".
                if (settings.JoinStandartAndNonStandartCuts)
                {
                    imageName += "JALL";
                }
                else if (settings.JoinStandartCuts)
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
