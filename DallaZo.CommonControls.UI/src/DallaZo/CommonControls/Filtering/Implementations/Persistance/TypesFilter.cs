using System.Collections.Generic;

namespace DallaZo.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// The families the user lists framing types from, kept between sessions; with none, every
    /// family's types are listed.
    /// </summary>
    public class TypesFilter
    {
        public List<string> FamilyNames { get; set; } = new List<string>();

        public bool IsFamilyAllowed(string familyName)
        {
            return FamilyNames.Count == 0 || FamilyNames.Contains(familyName);
        }
    }
}
