// Stand-in for the Revit API (Autodesk.Revit.DB.AssemblyInstance): an assembly of member elements.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class AssemblyInstance : Element
    {
        private readonly List<ElementId> _memberIds;

        private AssemblyInstance(Document document, ICollection<ElementId> memberIds) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Assemblies);
            _memberIds = memberIds.ToList();
        }

        public static AssemblyInstance Create(Document document, ICollection<ElementId> assemblyMemberIds, ElementId namingCategoryId) =>
            new AssemblyInstance(document, assemblyMemberIds);

        public ICollection<ElementId> GetMemberIds() => _memberIds.ToList();

        public Transform GetTransform() => Transform.Identity;
    }
}
