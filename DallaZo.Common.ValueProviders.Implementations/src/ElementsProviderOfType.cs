/*
 * Supplies a Revit document's elements matching a type fixed at construction, passing the document
 * and that type to a collector helper.
 */
using DallaZo.Common.ValueProviders.Interfaces;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using ElementUtils = DallaZo.ElementUtils;

namespace DallaZo.Common.ValueProviders.Implementations.ElementValues
{
    public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
    {
        private Type _type;
        public ElementsProviderOfType(Type type)
        {
            _type = type;
        }
        public List<Element> Provide(Document doc)
        {
            // Each call queries the document again, so the list reflects its current contents.
            return ElementUtils.CollectorUtils.GetElementsOfCategoryClass(doc, _type);
        }
    }
}
