// Stand-in for the Revit API (MEPCurve, MEPCurveType, MEPSystemType, ConnectorProfileType, Duct,
// DuctType, MechanicalSystemType, Pipe, PipeType, PipingSystemType): ducts and pipes are created
// in an open transaction along a line, with their type, system type and level.
namespace Autodesk.Revit.DB
{
    public enum ConnectorProfileType
    {
        Round = 0,
        Rectangular = 1
    }

    public class MEPCurveType : ElementType
    {
        public MEPCurveType(Document document) : base(document) { }

        public ConnectorProfileType Shape { get; set; } = ConnectorProfileType.Round;
    }

    public class MEPSystemType : ElementType
    {
        public MEPSystemType(Document document) : base(document) { }
    }

    public abstract class MEPCurve : Element
    {
        private readonly ElementId _typeId;

        protected MEPCurve(Document document, BuiltInCategory category, ElementId systemTypeId, ElementId typeId, ElementId levelId, XYZ start, XYZ end)
            : base(document)
        {
            if (!document.IsModifiable)
            {
                throw new System.InvalidOperationException("The document is not in a transaction.");
            }
            Category = Category.GetCategory(document, category);
            Location = new LocationCurve(Line.CreateBound(start, end));
            // Neither the level, system type nor type id is checked here, and an id that names no
            // level leaves ReferenceLevel null; Revit's Duct.Create and Pipe.Create throw an
            // ArgumentException for an invalid level, system type or type.
            ReferenceLevel = document.GetElement(levelId) as Level;
            _typeId = typeId;
            AddParameter("System Type", systemTypeId);
        }

        public override ElementId GetTypeId() => _typeId;

        public Level ReferenceLevel { get; set; }
        public double Diameter { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class DuctType : MEPCurveType
    {
        public DuctType(Document document) : base(document) { }
    }

    public class MechanicalSystemType : MEPSystemType
    {
        public MechanicalSystemType(Document document) : base(document) { }
    }

    public class Duct : MEPCurve
    {
        private Duct(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ start, XYZ end)
            : base(document, BuiltInCategory.OST_DuctCurves, systemTypeId, ductTypeId, levelId, start, end) { }

        public static Duct Create(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            new Duct(document, systemTypeId, ductTypeId, levelId, startPoint, endPoint);
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class PipeType : MEPCurveType
    {
        public PipeType(Document document) : base(document) { }
    }

    public class PipingSystemType : MEPSystemType
    {
        public PipingSystemType(Document document) : base(document) { }
    }

    public class Pipe : MEPCurve
    {
        private Pipe(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ start, XYZ end)
            : base(document, BuiltInCategory.OST_PipeCurves, systemTypeId, pipeTypeId, levelId, start, end) { }

        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            new Pipe(document, systemTypeId, pipeTypeId, levelId, startPoint, endPoint);
    }
}
