/*
 * Gives tree-view tabs a pair of preview images, a 2D one in TabInnerImage and a 3D one in
 * TabOutterImage, that change while the mouse is over a setting. A subclass sets BaseImagePath and
 * BaseImageName and then calls SetDefaultImages. The mouse-enter command swaps in images keyed by
 * the hovered item's DisplayImage values, and the mouse-leave command restores the defaults. Every
 * path goes through GetBaseImagePath, which redirects the resource folder by host type and steel
 * tool.
 */
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using DallaZo.Revit.WPFStyles.Base;

using Ac;

using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs {
    /// <summary>
    /// Lets a tab be configured entirely through constructor arguments instead of a dedicated
    /// subclass.
    /// </summary>
    public class GenericMouseMoveChangeImageTabProviderBase : MouseMoveChangeImageTabBase {
        public GenericMouseMoveChangeImageTabProviderBase(string tag,string displayName,string baseImagePath,string baseImageName) {
            TAG = tag;
            DisplayName = displayName;
            BaseImagePath = baseImagePath;
            BaseImageName = baseImageName;
            // Runs after the fields are assigned, since the image paths are built from them.
            SetDefaultImages();
        }
    }
    public class MouseMoveChangeImageTabBase : TreeViewTabProviderBase {
        #region Properties
        public string BaseImagePath = "";
        public string BaseImageName = "";
        #endregion

        #region Constructors
        public MouseMoveChangeImageTabBase() {
        }
        #endregion

        public void SetDefaultImages() {
            SetSecondaryImage("");
            SetPrimaryImage("");
        }

        /// <summary>
        /// Example: base name SheathingDimensionsTree_Tab1 with parameter "2" gives
        /// SheathingDimensionsTree_Tab1_3D_2.png after the base path, while a blank parameter gives
        /// SheathingDimensionsTree_Tab1_3D.png.
        /// </summary>
        private void SetSecondaryImage(string parameter) {
            if (!string.IsNullOrWhiteSpace(parameter)) {
                this.TabOutterImage = GetBaseImagePath() + BaseImageName + "_3D_" + parameter + ".png";
            } else {
                this.TabOutterImage = GetBaseImagePath() + BaseImageName + "_3D.png";
            }
        }

        /// <summary>
        /// Rewrites the fixed resource prefix inside BaseImagePath for floors and for the steel
        /// tool. Example: a floor host with the steel tool turns
        /// Resources\Images\Tabs\L\Inner-Corner-Inner-Sheating\ into
        /// Resources\ImagesFloorMetal\Tabs\L\Inner-Corner-Inner-Sheating\. A path without the
        /// prefix comes back unchanged.
        /// </summary>
        private string GetBaseImagePath() {
            string defaultBasePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images";
            // Paths under NonSheathingParts have their own prefix and their own matching set of
            // variant folders.
            if (BaseImagePath.Contains("NonSheathingParts")) {
                defaultBasePath = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images";
                if (GLOBAL_STATE.FRAME_HOST_TYPE == FrameHostTypes.Floor) {
                    if (GLOBAL_STATE.IsSteelTool()) {
                        return BaseImagePath.Replace(defaultBasePath, @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\ImagesFloorMetal");
                    } else {
                        return BaseImagePath.Replace(defaultBasePath, @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\ImagesFloorWood");
                    }
                } else {
                    if (GLOBAL_STATE.IsSteelTool()) {
                        return BaseImagePath.Replace(defaultBasePath, @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\ImagesM");
                    }
                }
            } else {
                if (GLOBAL_STATE.FRAME_HOST_TYPE == FrameHostTypes.Floor) {
                    if (GLOBAL_STATE.IsSteelTool()) {
                        return BaseImagePath.Replace(defaultBasePath, @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\ImagesFloorMetal");
                    } else {
                        return BaseImagePath.Replace(defaultBasePath, @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\ImagesFloorWood");
                    }
                } else {
                    if (GLOBAL_STATE.IsSteelTool()) {
                        return BaseImagePath.Replace(defaultBasePath, @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\ImagesM");
                    }
                }
            }
            // Reached in both branches for a non-floor host when IsSteelTool is false, so the path
            // is used as set.
            return BaseImagePath;

        }
        private void SetPrimaryImage(string parameter) {
            if (!string.IsNullOrWhiteSpace(parameter)) {
                this.TabInnerImage = GetBaseImagePath() + BaseImageName + "_2D_" + parameter + ".png";
            } else {
                this.TabInnerImage = GetBaseImagePath() + BaseImageName + "_2D.png";
            }
        }

        /// <summary>
        /// Created on first read and then cached; the setters allow replacement, and XmlIgnore on
        /// the properties keeps them out of XML serialization.
        /// </summary>
        private ICommand _mouseEnterCommand;
        private ICommand _mouseLeaveCommand;

        #region Commands
        /// <summary>
        /// On mouse enter, calls the MouseEnter method where the actual change of image occurs
        /// </summary>
        [XmlIgnore]
        public ICommand MouseEnterCommand {
            get {
                if (_mouseEnterCommand == null) {
                    _mouseEnterCommand = new RelayCommandWithRS(param => this.MouseEnter(param));
                }
                return _mouseEnterCommand;
            }
            set {
                _mouseEnterCommand = value;
            }
        }

        /// <summary>
        /// On mouse leave, calls the MouseLeave method where the images are restored to default
        /// </summary>
        [XmlIgnore]
        public ICommand MouseLeaveCommand {
            get {
                if (_mouseLeaveCommand == null) {
                    _mouseLeaveCommand = new RelayCommandWithRS(param => this.MouseLeave(param));
                }
                return _mouseLeaveCommand;
            }
            set {
                _mouseLeaveCommand = value;
            }
        }

        /// <summary>
        /// Only a UiGroupCaption parameter changes anything; null or any other type leaves the
        /// current images. Each image is set independently, and a blank key resets it to its
        /// default. Example: hovering the horizontal SheetDimensions, with keys "2" and empty,
        /// shows the _2D_2.png image and the default _3D.png. Exceptions are swallowed.
        /// </summary>
        private void MouseEnter(object param) {
            try {
                if (param != null) {
                    UiGroupCaption uiConfigData = param as UiGroupCaption;
                    if (uiConfigData != null) {
                        if (!string.IsNullOrWhiteSpace(uiConfigData.DisplayImage)) {
                            SetPrimaryImage(uiConfigData.DisplayImage);
                        } else {
                            SetPrimaryImage("");
                        }
                        if (!string.IsNullOrWhiteSpace(uiConfigData.DisplayImageSecondary)) {
                            SetSecondaryImage(uiConfigData.DisplayImageSecondary);
                        } else {
                            SetSecondaryImage("");
                        }
                    }
                }
            } catch { }

        }

        /// <summary>
        /// The parameter is not used; both images return to their defaults.
        /// </summary>
        private void MouseLeave(object param) {
            SetDefaultImages();
        }
        #endregion
    }
}
