/*
 * Holds the per-part connection options bound in the part configuration view: extension, gap,
 * placement flags and two ranked ways to split a part, by stud number or by an offset from the
 * end. A non-zero stud number wins over the offset, and the view's enabling of the offset field
 * follows from that rule.
 */
#region Classes-Namespaces
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

using Ac;

using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
#endregion
namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM {
    public class PartConnectionSettings : UiGroupCaption {
        #region Properties
        /// <summary>
        /// Backing field; zero means no split by stud number, and any other value, including a
        /// negative one, counts as set.
        /// </summary>
        private int _splitAtStudPossition;
        [XmlIgnore]
        public string DisplayName {
            get;
            set;
        } = "";
        #endregion

        #region Constructors
        public PartConnectionSettings() {
        }
        #endregion

        public double PartExtension {
            get;
            set;
        }

        public int SplitAtStudPossition {
            set {
                this._splitAtStudPossition = value;
                // IsSplitWithOffsetFromEndEnabled has no setter of its own, so its change is
                // announced here, where its only input changes.
                this.OnPropertyChanged("IsSplitWithOffsetFromEndEnabled");
            }
            get {
                return this._splitAtStudPossition;
            }
        }

        public double Gap {
            get;
            set;
        }

        public bool BuildInPlace {
            get;
            set;
        }

        public bool ConnectToLinkedWall {
            get;
            set;
        }

        public bool Excluded {
            get;
            set;
        }

        public double SplitWithOffsetFromEnd {
            get;
            set;
        }

        public bool IsSplitWithOffsetFromEndEnabled {
            get {
                return !HasPreDefinedSplitPositionByStudNumber();
            }
        }

        public bool HasPreDefinedSplitPositionByStudNumberOrOffset() {
            return HasPreDefinedSplitPositionByStudNumber() ||
                HasPreDefinedSplitPositionWithOffsetFromEnd();
        }

        public bool HasPreDefinedSplitPositionByStudNumber() {
            return SplitAtStudPossition != 0;
        }

        /// <summary>
        /// Example: stud 3 with offset 500 gives false, stud 0 with offset 500 gives true, and stud
        /// 0 with offset 0 gives false.
        /// </summary>
        public bool HasPreDefinedSplitPositionWithOffsetFromEnd() {
            return !HasPreDefinedSplitPositionByStudNumber() &&
                Utilities.DoubleUtilities.IsMoreAndNotEqual(SplitWithOffsetFromEnd, 0);
        }
    }
}
