/*
 * Finds section views tied to a host element and marks new sections with the element they belong
 * to. Views are grouped by host once per controller instance and then reused. An optional
 * ElementForPersistance, set through SetMainElementForLinkBetweenViewAndElement, replaces the
 * passed host in two places: when views are looked up and when a section is marked with a
 * MakeshiftAssemblyIdentity.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    public class DetailViewMakeshiftAssemblyControllerBase
    {
        protected readonly UIDocument UiDoc;
        private Dictionary<string, List<ViewSection>> _groupedMakeshiftViews;
        protected Dictionary<string, List<ViewSection>> GroupedMakeshiftViews
        {
            get
            {
                // The grouping is built on first access and kept for the life of the instance, so
                // views added to or removed from the document afterwards are not seen through this
                // property.
                if (_groupedMakeshiftViews == null)
                {
                    _groupedMakeshiftViews = DetailViewMakeshiftAssemblyUtils.GroupMakeshiftViewsByHost(UiDoc.Document);
                }
                return _groupedMakeshiftViews;
            }
        }



        public Element ElementForPersistance;

        public DetailViewMakeshiftAssemblyControllerBase(UIDocument uiDoc)
        {
            UiDoc = uiDoc;
        }

        public void SetMainElementForLinkBetweenViewAndElement(Element elementForPersistance)
        {
            ElementForPersistance = elementForPersistance;
        }

        /// <summary>
        /// Setting useThisHost to true makes host win even when ElementForPersistance is set.
        /// </summary>
        public List<View> GetAllViewsOfHost(Element host, bool useThisHost = false)
        {
            if (ElementForPersistance != null && !useThisHost)
            {
                return DetailViewMakeshiftAssemblyUtils.GetHostViews(GroupedMakeshiftViews, ElementForPersistance);
            }
            return DetailViewMakeshiftAssemblyUtils.GetHostViews(GroupedMakeshiftViews, host);
        }


        protected void PersistLinkBetweenViewAndElement(Element host, ViewSection section)
        {
            if (ElementForPersistance != null)
            {
                new MakeshiftAssemblyIdentity(ElementForPersistance.UniqueId).PersistOn(section);
            }
            else
            {
                new MakeshiftAssemblyIdentity(host.UniqueId).PersistOn(section);
            }
        }
    }
}
