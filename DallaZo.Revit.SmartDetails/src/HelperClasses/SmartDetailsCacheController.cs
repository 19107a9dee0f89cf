using System.Collections.Generic;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    /// <summary>
    /// Finds the detail types rules name in the command's document (DetailSettings.doc), by unique
    /// id and else by type name, each once per command; Core clears it when a command ends.
    /// </summary>
    public static class SmartDetailsCacheController
    {
        private static readonly Dictionary<string, Element> FoundTypes = new Dictionary<string, Element>();

        /// <summary>
        /// The rule's detail type in the document, or null when it has none.
        /// </summary>
        public static Element CheckElementInDocument(DetailSettings detailSettings)
        {
            string key = detailSettings.FamilySymboUID + "|" + detailSettings.FamilyTypeName;
            if (!FoundTypes.TryGetValue(key, out Element element))
            {
                element = CollectorUtils.GetElement(DetailSettings.doc, detailSettings.FamilySymboUID) as FamilySymbol
                    ?? CollectorUtils.GetElementByName<FamilySymbol>(DetailSettings.doc, detailSettings.FamilyTypeName);
                FoundTypes[key] = element;
            }
            return element;
        }

        public static void ClearCache()
        {
            FoundTypes.Clear();
        }
    }
}
