// Stand-in for the Revit API (Autodesk.Revit.DB.Document): holds its elements in memory.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private readonly Dictionary<ElementId, Element> _elements = new Dictionary<ElementId, Element>();
        private int _nextId = 1000;

        public string Title { get; set; } = "Project1";

        /// <summary>
        /// The unit system the project is set up in (a test or the example sets it).
        /// </summary>
        public DisplayUnit DisplayUnitSystem { get; set; } = DisplayUnit.METRIC;

        internal IEnumerable<Element> Elements => _elements.Values;

        internal ElementId Register(Element element)
        {
            var id = new ElementId(_nextId++);
            _elements.Add(id, element);
            return id;
        }

        public Element GetElement(ElementId id) =>
            id != null && _elements.TryGetValue(id, out Element element) ? element : null;

        internal Transaction OpenTransaction { get; set; }

        public bool IsModifiable => OpenTransaction != null;

        public ICollection<ElementId> Delete(ElementId elementId) =>
            _elements.Remove(elementId) ? new List<ElementId> { elementId } : new List<ElementId>();
    }
}
