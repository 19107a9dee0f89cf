using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>
    /// An element type offered in a list of the detail settings.
    /// </summary>
    public class ElementAndIdAndName
    {
        public ElementAndIdAndName(FamilySymbol element)
        {
            Element = element;
            Id = element.Id.IntegerValue;
            Name = element.FamilyName + " : " + element.Name;
        }

        public FamilySymbol Element { get; }

        public int Id { get; }

        /// <summary>
        /// The family and type names, as the list shows them.
        /// </summary>
        public string Name { get; }
    }
}
