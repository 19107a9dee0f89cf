/*
 * Describes board sizes for vertical and horizontal sheathing and sets their captions and hover
 * image keys. SheatingDimensions pairs one SheetDimensions per direction. Each SheetDimensions can
 * report width and length swapped after Flip, and AllowsDimensions tests whether a piece fits a
 * board in either orientation.
 */
using Ac.Mui;

using System.Text;
using System.ComponentModel.DataAnnotations;
using DallaZo.Utilities;
using System.Xml.Serialization;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions {
    /// <summary>
    /// Horizontal and Vertical sheetings dimensions-separate vertical and horizontal
    /// </summary>
    public class SheatingDimensions {
        private SheetDimensions vertical = new SheetDimensions();
        private SheetDimensions horizontal = new SheetDimensions();

        #region Constructors
        public SheatingDimensions() {
        }
        #endregion

        #region Methods

        public SheetDimensions Vertical { get => this.vertical; set => this.vertical = value; }
        public SheetDimensions Horizontal { get => this.horizontal; set => this.horizontal = value; }

        /// <summary>
        /// isPart swaps in the shorter captions. The keys "2" and "1" are what MouseEnter in the
        /// tab base appends to the 2D image name on hover, and the empty secondary key keeps the 3D
        /// image at its default.
        /// </summary>
        public void InitDisplayAttributes(bool isPart) {
            this.Horizontal.DisplayName = Localization.GetString("globalCaptionHorizontalSheating");
            if (isPart) {
                this.Horizontal.DisplayName = Localization.GetString("globalCaptionHorizontal");
            }
            this.Horizontal.DisplayImage = "2";
            this.Horizontal.DisplayImageSecondary = "";

            this.Vertical.DisplayName = Localization.GetString("globalCaptionVerticalSheating");
            if(isPart) {
                this.Vertical.DisplayName = Localization.GetString("globalCaptionVertical");
            }
            this.Vertical.DisplayImage = "1";
            this.Vertical.DisplayImageSecondary = "";
        }
        #endregion
    }

    public class SheetDimensions : UiGroupCaption {
        private double width = 0;
        private double length = 0;
        /// <summary>
        /// Being private, it is not written by XML serialization, so a deserialized instance starts
        /// unflipped until Flip is called.
        /// </summary>
        private bool dimensionsFliped = false;

        public SheetDimensions() { }

        /// <summary>
        /// Setters always write the raw field, while getters swap when flipped. With width 1250 and
        /// length 2500 after Flip(true), Width returns 2500 and Length 1250, and setting Width then
        /// changes what Length returns.
        /// </summary>
        public double Width {
            get {
                if (this.dimensionsFliped) {
                    return this.length;
                } else {
                    return this.width;
                }
            }
            set {
                this.width = value;
            }
        }

        [XmlIgnore]
        public double Height { get; set; } = 0;

        public double Length {
            get {
                if (this.dimensionsFliped) {
                    return this.width;
                } else {
                    return this.length;
                }
            }
            set {
                this.length = value;
            }
        }

        internal void Flip(bool flip) {
            this.dimensionsFliped = flip;
        }

        /// <summary>
        /// Tries both orientations, so the result does not depend on the flip state. Example with a
        /// 1250 by 2500 board: 2000 by 1200 passes the first test, while 1200 by 2000 fails it and
        /// passes the second.
        /// </summary>
        internal bool AllowsDimensions(double d1, double d2) {
            if (DoubleUtilities.IsLessOrEqual(d1, this.Length) &&
                DoubleUtilities.IsLessOrEqual(d2, this.Width)) {
                return true;
            }
            if (DoubleUtilities.IsLessOrEqual(d1, this.Width) &&
                DoubleUtilities.IsLessOrEqual(d2, this.Length)) {
                return true;
            }
            return false;
        }
    }
}
