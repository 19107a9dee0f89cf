// Stand-in for the Revit API (Autodesk.Revit.DB.Document): holds its elements in memory.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private readonly Dictionary<ElementId, Element> _elements = new Dictionary<ElementId, Element>();
        private int _nextId = 1000;

        /// <summary>
        /// The unit system the project is set up in.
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

        public Element GetElement(string uniqueId) =>
            System.Linq.Enumerable.FirstOrDefault(_elements.Values, e => e.UniqueId == uniqueId);

        /// <summary>
        /// Nothing waits to be worked out here: elements keep their geometry as they are given it.
        /// </summary>
        public void Regenerate()
        {
        }

        public ApplicationServices.Application Application { get; } = new ApplicationServices.Application();

        public BindingMap ParameterBindings { get; } = new BindingMap();

        internal Transaction OpenTransaction { get; set; }

        internal List<FailureMessage> PostedFailures { get; } = new List<FailureMessage>();

        private readonly List<FailureMessage> _warnings = new List<FailureMessage>();

        /// <summary>
        /// The warnings left by the transactions committed.
        /// </summary>
        public IList<FailureMessage> GetWarnings() => new List<FailureMessage>(_warnings);

        internal void KeepWarnings() => _warnings.AddRange(PostedFailures);

        public bool IsModifiable => OpenTransaction != null;

        public ICollection<ElementId> Delete(ElementId elementId) =>
            _elements.Remove(elementId) ? new List<ElementId> { elementId } : new List<ElementId>();

        /// <summary>
        /// The failure waits for the failures processing of the open transaction's commit.
        /// </summary>
        public void PostFailure(FailureMessage failure)
        {
            if (FailureDefinition.Find(failure.GetFailureDefinitionId()) == null)
            {
                throw new System.ArgumentException("The failure is not defined.");
            }
            PostedFailures.Add(failure);
        }

        public Element GetElement(Reference reference) => GetElement(reference?.ElementId);
    }
}
