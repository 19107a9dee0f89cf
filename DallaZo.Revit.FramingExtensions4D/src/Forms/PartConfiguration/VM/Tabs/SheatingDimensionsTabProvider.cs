using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

using Ac.Mui;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs {
    /// <summary>
    /// Tab for sheet sizes. Its tag equals its image name, unlike the connection tabs, which share
    /// a single tag.
    /// </summary>
    public class SheatingDimensionsTabProvider : MouseMoveChangeImageTabBase {
		#region Constructors
		public SheatingDimensionsTabProvider() {
			this.TAG = "SheathingDimensionsTree_Tab1";
			this.DisplayName = Localization.GetString("globalCaptionSheatingDimensions");
			this.BaseImagePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\SheatingDimensions\";
			this.BaseImageName = "SheathingDimensionsTree_Tab1";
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
