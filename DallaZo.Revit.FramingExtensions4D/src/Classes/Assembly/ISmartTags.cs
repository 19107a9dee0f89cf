using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly
{
    /// <summary>
    /// Tags the elements shown in the views of assemblies.
    /// </summary>
    public interface ISmartTags
    {
        void TagElements(View view, List<Element> elements);
    }
}
