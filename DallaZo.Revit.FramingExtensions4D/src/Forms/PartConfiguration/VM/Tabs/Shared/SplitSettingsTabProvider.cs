using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using DallaZo.Revit.WPFStyles.Base;

using Ac;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Shared {
    /// <summary>
    /// Special layout tab. It falls back to "Special Layout" when there is no translation, and
    /// reuses the outer sheathing layout image Tab2.
    /// </summary>
    public class SplitSettingsTabProvider : MouseMoveChangeImageTabBase {
		#region Constructors
		public SplitSettingsTabProvider() {
			this.TAG = "SplitSettingsTab";
			this.DisplayName = FramingLocalizationUtils.GetString("globalCaptionSpecialLayout", "Special Layout");
			this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\SheathingLayout\";
			this.BaseImageName = "Sheathing_LayoutTree_Tab2";
			// This must run after BaseImagePath and BaseImageName are set, since the paths are
			// built from them.
			this.SetDefaultImages();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Change the color settings of shape and the color image name when mouse is moved over corresponding UI
		/// </summary>
		/// <param name="settings"></param>
		public void RefreshTabImages(SheathingConfigurationVM settings) {

		}
		#endregion
	}
}
