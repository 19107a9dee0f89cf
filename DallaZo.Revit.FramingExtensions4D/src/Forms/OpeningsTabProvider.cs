/*
 * Sets up the Openings tab. On each RefreshTabImages call, it encodes three settings into the
 * inner image file name: the positioning rule, whether openings are joined in one line, and the
 * CutIsOpeningIfBiggerThen threshold. The suffixes are appended in that order, so the image files
 * on disk have to be named in the same order.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class OpeningsTabProvider : TreeViewTabProviderBase
    {
        public OpeningsTabProvider() 
        {
            TAG = "Openings";
            DisplayName = "Openings";
            TabOutterImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\OpeningsSide.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string imageName = "Openings";
                // Only TotalLength ("TL") and NoRule ("NS") add a suffix. Any other rule adds
                // nothing.
                if (settings.PositioningRule == DimensionPositioningRules.TotalLength)
                {
                    imageName += "TL";
                }
                else if (settings.PositioningRule == DimensionPositioningRules.NoRule)
                {
                    imageName += "NS";
                }
                if (settings.JoinOpeningsInOneLine)
                {
                    imageName += "J";
                }
                // Values above 4 choose "DO", and anything up to and including 4 chooses "DC". For
                // example, TotalLength, joined and 6 give "OpeningsTLJDO.png", while NoRule, not
                // joined and 4 give "OpeningsNSDC.png".
                if (settings.CutIsOpeningIfBiggerThen > 4)
                {
                    imageName += "DO";
                }
                else
                {
                    imageName += "DC";
                }
                imageName += ".png";
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + imageName;
            }
            catch { }
        }
    }
}
