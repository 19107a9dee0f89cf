using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Beam helpers.
    /// </summary>
    public static class BeamUtils
    {
        private static readonly string[] WidthNames = { "b", "Width" };
        private static readonly string[] HeightNames = { "h", "Height" };

        /// <summary>
        /// Gets the section size of a beam, an opening or their type: the "b" or "Width" and the
        /// "h" or "Height" parameter, of the instance first, then of its type. A size not found
        /// is left as it was.
        /// </summary>
        public static void GetWidthAndHeight(Element element, ref double width, ref double height)
        {
            Element type = element.Document.GetElement(element.GetTypeId());
            width = GetSize(element, type, WidthNames, width);
            height = GetSize(element, type, HeightNames, height);
        }

        private static double GetSize(Element element, Element type, string[] names, double notFound)
        {
            foreach (Element owner in new[] { element, type })
            {
                foreach (string name in names)
                {
                    Parameter parameter = owner?.LookupParameter(name);
                    if (parameter != null && parameter.HasValue && parameter.StorageType == StorageType.Double)
                    {
                        return parameter.AsDouble();
                    }
                }
            }
            return notFound;
        }
    }
}
