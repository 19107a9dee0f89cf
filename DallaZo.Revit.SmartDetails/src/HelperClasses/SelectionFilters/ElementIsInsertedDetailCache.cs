/*
 * Caches, per element UniqueId, the inserted-detail info found for an element and tests it with a
 * predicate given by a subclass. IsValid fills the cache on first sight of an element, so the
 * lookup through DetailsSelectionUtils runs once per element for the life of the instance, and a
 * null result is cached and tested like any other.
 */
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    public class ElementIsInsertedDetailCache
    {
        protected readonly Dictionary<string, InsertedDetailAndHost> Cache = new Dictionary<string, InsertedDetailAndHost>();
        private readonly Predicate<InsertedDetailAndHost> _isValidPredicate;

        public ElementIsInsertedDetailCache(Predicate<InsertedDetailAndHost> isValidPredicate)
        {
            _isValidPredicate = isValidPredicate;
            // A null predicate becomes one that accepts everything, including null detail info.
            if(_isValidPredicate == null)
            {
                _isValidPredicate = (x) => true;
            }
        }

        protected void AddToCache(string elementUid, InsertedDetailAndHost detailHost)
        {
            // A UniqueId already present keeps its first entry; the new value is dropped.
            if (!Cache.ContainsKey(elementUid))
            {
                Cache.Add(elementUid, detailHost);
            }
        }
        protected bool IsInCache(string elementUid)
        {
            return Cache.ContainsKey(elementUid);
        }


        protected bool IsValid(Element e)
        {
        
            if(e != null)
            {
                if (!IsInCache(e.UniqueId))
                {
                    AddToCache(e.UniqueId, DetailsSelectionUtils.GetInsertedDetailInfo(e));
                }
                // The predicate sees the cached entry, which can be null when the lookup found no
                // detail info.
                return _isValidPredicate(Cache[e.UniqueId]);
            }
            // A null element is refused without touching the cache.
            return false;
        }
    }
}
