/*
 * Sets up the siding nailing tab on a tree view tab base whose constructor takes add and remove
 * actions, and passes both straight through. Unlike the image-switching tabs, it sets one full
 * image URI in TabInnerImage and calls no SetDefaultImages.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.WPFStyles.EventsHandlers.WeakAction;
using CncExportConfigHelper = DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig.AdvancedConfigVM;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    public class SidingNailingConfigTab : TreeViewTabProviderWithAddRemove
    {
        /// <summary>
        /// Both WeakAction arguments go unchanged to the base constructor; this class stores
        /// neither itself.
        /// </summary>
        public SidingNailingConfigTab(WeakAction<TreeViewTabProviderWithAddRemove> addTabAction, WeakAction<TreeViewTabProviderWithAddRemove> removeTabAction) : base(addTabAction, removeTabAction)
        {
            this.TAG = "SidingNailingConfigTab";
            this.DisplayName = FramingLocalizationUtils.GetString("globalCaptionSidingNailingConfig", "Siding Nailing");
            // Points to a single PNG file by full pack URI rather than to a folder plus a base
            // name.
            this.TabInnerImage =
                @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\CNC\SidingNailing_Tab_2D.png";
        }

        public void RefreshTabImages(CncExportConfigHelper settings)
        { }
    }
}
