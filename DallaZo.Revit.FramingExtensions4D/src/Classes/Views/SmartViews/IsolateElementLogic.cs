/*
 * Hides elements in a view so that only the chosen elements, or all elements of their categories,
 * stay visible, optionally together with the elements they host. DoIsolationLogic picks which of
 * two routines run from the SmartViewConfig flags. Each routine builds a set of elements to keep
 * and calls View.HideElements on every model-category element of the document outside that set.
 * Hosted elements are found through FindElementsHostetByElement.
 */
using Autodesk.Revit.DB;
using DallaZo.CollectionExtensions;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop;
using System.Collections.Generic;
using System.Linq;
namespace DallaZo.Revit.FramingExtensions4D.Classes.Views.SmartViews
{
    public class IsolateElementLogic
    {
        public static void DoIsolationLogic(View view, SmartViewConfig viewConfig, IEnumerable<Element> viewElements)
        {
            // With both IsolateSelected and IsolateSelectedCategories true, only the category
            // routine runs. Otherwise both routines are called and each returns at once when its
            // own flag is false. So only IsolateSelected hides by element, only
            // IsolateSelectedCategories hides by category, and neither hides nothing.
            if (viewConfig.IsolateSelected && viewConfig.IsolateSelectedCategories)
            {
                IsolateCategoryAndHosts(view, viewConfig, viewElements);
            }
            else
            {
                IsolateElementAndHosts(view, viewConfig, viewElements);
                IsolateCategoryAndHosts(view, viewConfig, viewElements);
            }
        }

        private static void IsolateElementAndHosts(View view, SmartViewConfig viewConfig, IEnumerable<Element> viewElements)
        {
            if (!viewConfig.IsolateSelected)
            {
                return;
            }

            List<Element> elementsToIsolate = new List<Element>();
            foreach (var item in viewElements)
            {
                // When IncludeHostedElements is set, elements hosted by each selected element are
                // kept visible as well.
                if (viewConfig.IncludeHostedElements)
                {
                    var hostedByItem = item.FindElementsHostetByElement(view.Document);
                    elementsToIsolate.AddRange(hostedByItem);
                }
            }
            elementsToIsolate.AddRange(viewElements);

            /* HIDE FILTER START */
            ElementMulticategoryFilter modelFilter = FilteredElementCollectorUtils.ModelCategoriesMultiFilter(view.Document);
            ElementId[] elementIds = elementsToIsolate
                .Select(x => x.Id)
                .ToArray();
            // The collector runs over the whole document, not just the view, filtered to model
            // categories and excluding the kept ids; everything left is hidden in the view.
            FilteredElementCollector hideTheseElements = new FilteredElementCollector(view.Document)
                .WherePasses(modelFilter)
                .Excluding(elementIds);
            ICollection<ElementId> elementsToHide = hideTheseElements
                .ToElementIds();
            view.HideElements(elementsToHide);
            /* HIDE FILTER END */
        }

        private static void IsolateCategoryAndHosts(View view, SmartViewConfig viewConfig, IEnumerable<Element> viewElements)
        {
            if (!viewConfig.IsolateSelectedCategories)
            {
                return;
            }

            /* CATEGORIES LOGIC START */
            FilteredElementCollector model = new FilteredElementCollector(view.Document);
            List<BuiltInCategory> usedCategories = new List<BuiltInCategory>();
            List<Element> hostedElements = new List<Element>();
            // Elements without a category add neither a category nor hosted elements.
            foreach (Element element in viewElements)
            {
                if (element.Category != null)
                {
                    if (!usedCategories.Contains((BuiltInCategory)element.Category.Id.IntegerValue))
                    {
                        usedCategories.Add((BuiltInCategory)element.Category.Id.IntegerValue);
                    }
                    if (viewConfig.IncludeHostedElements)
                    {
                        List<Element> hostedByElement = element.FindElementsHostetByElement(view.Document);
                        hostedElements.AddRange(hostedByElement);
                    }
                }
            }
            ElementMulticategoryFilter usedCategoryFilter = new ElementMulticategoryFilter(usedCategories);
            // Every element of the document in the collected categories is kept, not only the
            // passed ones.
            List<Element> allActiveCategoryElements = model.WherePasses(usedCategoryFilter).ToList();

            /* CHECK IF THERE ARE ANY ELEMENTS HOSTED OR HOSTED ELEMNTS ON ACTIVE ELEMENTS */
            foreach (Element item in allActiveCategoryElements)
            {
                // Hosted elements are also gathered for category members that were not passed in,
                // so elements hosted by any kept element stay visible.
                if (!viewElements.Contains(item) && viewConfig.IncludeHostedElements)
                {
                    var hostedByItem = item.FindElementsHostetByElement(view.Document);
                    hostedElements.AddRange(hostedByItem);
                }
            }

            /* CATEGORIES LOGIC END */
            allActiveCategoryElements.AddRange(hostedElements);

            /* HIDE FILTER START */
            model = new FilteredElementCollector(view.Document);
            ElementMulticategoryFilter modelFilter = DallaZo.ElementUtils.FilteredElementCollectorUtils.ModelCategoriesMultiFilter(view.Document);
            FilteredElementCollector hideTheseElements = model.WherePasses(modelFilter);
            hideTheseElements = hideTheseElements.Excluding(
                allActiveCategoryElements.Select(x => x.Id).ToArray());
            view.HideElements(hideTheseElements.ToElementIds());
            /* HIDE FILTER END */
        }
    }
}
