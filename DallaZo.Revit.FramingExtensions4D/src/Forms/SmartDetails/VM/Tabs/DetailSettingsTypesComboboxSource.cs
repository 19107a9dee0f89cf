/*
 * Holds two lists of a Revit document's family types for combobox binding, and raises a change
 * notification whenever either list is replaced. Fill builds the full list from every family
 * symbol, then filters it down to types whose family is curve based or curve driven structural.
 * Both lists hold the same wrapper objects. Neither list is written by XML serialization.
 */
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class DetailSettingsTypesComboboxSource : INotifyPropertyChanged
    {
        private List<ElementAndIdAndName> _allStructuralTypes = new List<ElementAndIdAndName>();
        private List<ElementAndIdAndName> _lineBasedTypes = new List<ElementAndIdAndName>();
        [System.Xml.Serialization.XmlIgnore]
        public List<ElementAndIdAndName> AllStructuralTypes {
            get => _allStructuralTypes;
            set {
                _allStructuralTypes = value;
                // Only assigning a new list raises the notification; adding to or removing from
                // the current list raises nothing.
                OnPropertyChanged(nameof(AllStructuralTypes));
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public List<ElementAndIdAndName> LineBasedTypes {
            get => _lineBasedTypes;
            set {
                _lineBasedTypes = value;
                OnPropertyChanged(nameof(LineBasedTypes));
            }
        }

        /// <summary>
        /// Offers the document's family types: all of them for point based details, those of
        /// curve based families for line based ones.
        /// </summary>
        public void Fill(Document doc) {
            AllStructuralTypes = CollectorUtils.GetElementsOfCategoryClass(doc, typeof(FamilySymbol)).Cast<FamilySymbol>().Select(x => new ElementAndIdAndName(x)).ToList();
            // Filtering the list just built avoids a second collector pass over the document.
            LineBasedTypes = AllStructuralTypes.FindAll(x => x.Element.Family.FamilyPlacementType == FamilyPlacementType.CurveBased || x.Element.Family.FamilyPlacementType == FamilyPlacementType.CurveDrivenStructural);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(
            [System.Runtime.CompilerServices.CallerMemberName]
            string propertyName = null) {
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
