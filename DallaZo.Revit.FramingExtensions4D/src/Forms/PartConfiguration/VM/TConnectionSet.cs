/*
 * Reuses the corner connection settings for a T connection, relabelling its two layer entries with
 * T captions and T image keys.
 */
using Ac.Mui;

using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM {
    public class TConnectionSet {
        private CornerConnectionSettings settings = new CornerConnectionSettings();

        public TConnectionSet() {
        }

        public CornerConnectionSettings Settings {
            get => this.settings;
            set => this.settings = value;
        }

        public void InitDisplayAttributes() {
            // Runs first so the T captions and images set below replace whatever this call assigns
            // to the two layers.
            this.Settings.InitDisplayAttributes(false);
            this.Settings.LConnectionFirstLayerSettings.DisplayName = Localization.GetString("globalCaptionTConnectedWall");
            this.Settings.LConnectionSecondLayerSettings.DisplayName = Localization.GetString("globalCaptionTConnectedWallSecondLayer");
            this.Settings.LConnectionFirstLayerSettings.DisplayImage = "T1";
            this.Settings.LConnectionSecondLayerSettings.DisplayImage = "T2";
        }
    }
}
