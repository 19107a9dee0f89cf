// Stand-in for the Revit API (AssemblyInstance, Element.AssemblyInstanceId): an assembly of member
// elements, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>
        /// The assembly the element is a member of, else invalid.
        /// </summary>
        public ElementId AssemblyInstanceId { get; internal set; } = ElementId.InvalidElementId;
    }

    public class AssemblyInstance : Element
    {
        private readonly HashSet<ElementId> _memberIds = new HashSet<ElementId>();

        private AssemblyInstance(Document document, ElementId namingCategoryId) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Assemblies);
            NamingCategoryId = namingCategoryId;
        }

        public static AssemblyInstance Create(Document document, ICollection<ElementId> assemblyMemberIds, ElementId namingCategoryId)
        {
            var assembly = new AssemblyInstance(document, namingCategoryId);
            assembly.AddMemberIds(assemblyMemberIds);
            return assembly;
        }

        public ElementId NamingCategoryId { get; set; }

        /// <summary>
        /// Stand-in: the level a test gives the assembly.
        /// </summary>
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;

        /// <summary>
        /// The members still in the document.
        /// </summary>
        public ICollection<ElementId> GetMemberIds() => _memberIds.Where(id => Document.GetElement(id) != null).ToList();

        public void AddMemberIds(ICollection<ElementId> memberIds)
        {
            foreach (Element member in memberIds.Select(Document.GetElement))
            {
                if (member.AssemblyInstanceId != ElementId.InvalidElementId && member.AssemblyInstanceId != Id)
                {
                    throw new ArgumentException("An element is already a member of another assembly.");
                }
                member.AssemblyInstanceId = Id;
                _memberIds.Add(member.Id);
            }
        }

        /// <summary>
        /// The assembly's own coordinate system, as Revit gives it: X along the location line of
        /// its main member (one of its naming category first), Z up, its origin at the line's
        /// start; the project's where no member has a location line.
        /// </summary>
        public Transform GetTransform()
        {
            Curve line = GetMemberIds().Select(Document.GetElement).OrderBy(x => x.Category?.Id == NamingCategoryId ? 0 : 1)
                .Select(x => (x.Location as LocationCurve)?.Curve).FirstOrDefault(x => x != null);
            if (line == null)
            {
                return Transform.Identity;
            }
            XYZ basisX = (line.GetEndPoint(1) - line.GetEndPoint(0)).Normalize();
            Transform transform = Transform.CreateTranslation(line.GetEndPoint(0));
            transform.BasisX = basisX;
            transform.BasisY = XYZ.BasisZ.CrossProduct(basisX);
            return transform;
        }
    }
}
