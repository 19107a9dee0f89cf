using System.Collections.Generic;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    // Part of HelperClass that the delete helpers call, in its own file so that it builds before
    // the rest of HelperClass, which names Core.
    public static partial class HelperClass
    {
        /// <summary>
        /// For every rule, resolves the stored unique id to a family symbol in this document and
        /// writes its integer id back onto the rule. Rules whose symbol cannot be resolved keep
        /// their previous id. A null list does nothing.
        /// </summary>
        public static void SetSymbolIdInteger(Document doc, List<SDRule> emptyRule)
        {
            if (emptyRule != null)
            {
                foreach (var rule in emptyRule)
                {
                    FamilySymbol famsym = null;
                    var newElement = CollectorUtils.GetElement(doc, rule.DetailSettings.FamilySymboUID);

                    if (newElement != null)
                    {
                        try
                        {
                            // An "as" cast never throws; a non-symbol element simply gives null
                            // and is skipped below.
                            famsym = newElement as FamilySymbol;
                        }
                        catch
                        {
                        }
                    }

                    if (famsym != null)
                    {
                        rule.DetailSettings.FamilySymbolID = famsym.Id.IntegerValue;
                    }
                }
            }
        }
    }
}
