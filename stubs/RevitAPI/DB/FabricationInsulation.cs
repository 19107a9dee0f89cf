// Stand-in for the Revit API (FabricationPart, InsulationLiningBase, DuctInsulation,
// PipeInsulation): fabrication parts that carry hangers and the insulation on ducts and pipes, kept
// in the document like any element.
namespace Autodesk.Revit.DB
{
    public class FabricationPart : Element
    {
        private readonly bool _isAStraight;

        /// <summary>
        /// Stand-in only: Revit makes parts from a fabrication service's buttons; here a test says
        /// whether the part is a straight length.
        /// </summary>
        public FabricationPart(Document document, bool isAStraight) : base(document)
        {
            _isAStraight = isAStraight;
        }

        public bool IsAStraight() => _isAStraight;
    }

    public abstract class InsulationLiningBase : Element
    {
        protected InsulationLiningBase(Document document, ElementId hostElementId) : base(document)
        {
            HostElementId = hostElementId;
        }

        public ElementId HostElementId { get; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class DuctInsulation : InsulationLiningBase
    {
        private DuctInsulation(Document document, ElementId ductId) : base(document, ductId) { }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class PipeInsulation : InsulationLiningBase
    {
        private PipeInsulation(Document document, ElementId pipeId) : base(document, pipeId) { }
    }
}
