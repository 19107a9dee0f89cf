using Ac.Mui;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// Connection settings of the two sheathing layers where a wall meets another one.
    /// </summary>
    public class CornerConnectionSettings
    {
        public PartConnectionSettings LConnectionFirstLayerSettings { get; set; } = new PartConnectionSettings();

        public PartConnectionSettings LConnectionSecondLayerSettings { get; set; } = new PartConnectionSettings();

        /// <summary>
        /// Sets the captions of the two layers for an L connection, or a V connection when
        /// isVConnection is true, and the hover picture suffixes, giving names like
        /// &lt;BaseImageName&gt;_2D_L1.png.
        /// </summary>
        public void InitDisplayAttributes(bool isVConnection)
        {
            string connection = isVConnection ? "V" : "L";
            this.LConnectionFirstLayerSettings.DisplayName = Localization.GetString("globalCaption" + connection + "ConnectedWall");
            this.LConnectionSecondLayerSettings.DisplayName = Localization.GetString("globalCaption" + connection + "ConnectedWallSecondLayer");
            this.LConnectionFirstLayerSettings.DisplayImage = connection + "1";
            this.LConnectionSecondLayerSettings.DisplayImage = connection + "2";
        }
    }
}
