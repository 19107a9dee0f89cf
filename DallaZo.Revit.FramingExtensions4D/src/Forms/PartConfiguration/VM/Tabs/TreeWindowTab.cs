/*
 * A plain tree tab whose tag and caption come from the constructor, without the hover-image
 * behaviour of MouseMoveChangeImageTabBase.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.WPFStyles.Base;

using Ac;

using System.ComponentModel.DataAnnotations;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs {
    public class TreeWindowTab : TreeViewTabProviderBase {
        #region Constructors
        public TreeWindowTab(string displayName, string tag) {
            this.TAG = tag;
            this.DisplayName = displayName;
        }
        #endregion
    }
}
