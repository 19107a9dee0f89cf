using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// A tag placed by smart tagging: a Revit tag or an element standing as one.
    /// </summary>
    public interface ITagElement
    {
        TagOrientation TagOrientation { get; }

        Element GetElement();
    }
}
