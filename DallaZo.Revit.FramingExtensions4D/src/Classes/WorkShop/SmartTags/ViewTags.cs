/*
 * Keeps named lists of tag unique ids on a view in extensible storage: one map field on the view's
 * entity holds every list, each stored as a semicolon-joined string under its name. GetViewTags
 * reads one list into TagUids, empty when the schema, the entity or the name is missing. Add and
 * DeleteMissingTags change that list and write it back through Persist, which sets an entity on
 * the view and so needs an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// The tags smart tagging placed in a view, kept on the view by their unique ids under a list
    /// name.
    /// </summary>
    public class ViewTags
    {
        private static readonly Guid SchemaGuid = new Guid("0C6B39E4-5D0E-4B57-9F0F-3E7C2A1D8B61");
        private const string FieldName = "Tags";

        private readonly View _view;
        private readonly string _name;

        private ViewTags(View view, string name, List<string> tagUids)
        {
            _view = view;
            _name = name;
            TagUids = tagUids;
        }

        public List<string> TagUids { get; }

        public static ViewTags GetViewTags(View view, string name)
        {
            Schema schema = Schema.Lookup(SchemaGuid);
            Entity entity = schema == null ? null : view.GetEntity(schema);
            IDictionary<string, string> lists = entity != null && entity.IsValid() ? entity.Get<IDictionary<string, string>>(FieldName) : null;
            // RemoveEmptyEntries turns an empty stored string into an empty list and drops gaps,
            // so "a;;b" gives the two ids a and b.
            List<string> uids = lists != null && lists.TryGetValue(name, out string value)
                ? value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList()
                : new List<string>();
            return new ViewTags(view, name, uids);
        }

        /// <summary>
        /// Records a tag placed in the view.
        /// </summary>
        public void Add(Element tag)
        {
            TagUids.Add(tag.UniqueId);
            Persist();
        }

        /// <summary>
        /// Forgets the tags no longer in the document.
        /// </summary>
        public void DeleteMissingTags(Document doc)
        {
            // Writes only when some id was removed, so a list with nothing missing leaves the view
            // unchanged.
            if (TagUids.RemoveAll(uid => doc.GetElement(uid) == null) > 0)
            {
                Persist();
            }
        }

        public IEnumerable<Element> GetTagElements(Document doc)
        {
            // Ids whose element is gone are skipped here but stay in TagUids; only
            // DeleteMissingTags drops them from storage.
            return TagUids.Select(doc.GetElement).Where(e => e != null);
        }

        private void Persist()
        {
            // The schema is created on the first write, so a read before any write finds none and
            // returns an empty list.
            Schema schema = Schema.Lookup(SchemaGuid) ?? CreateSchema();
            Entity old = _view.GetEntity(schema);
            // Starts from the stored map so the lists of other names survive; the new entity
            // replaces the whole old one on the view.
            IDictionary<string, string> lists = old.IsValid() ? old.Get<IDictionary<string, string>>(FieldName) : new Dictionary<string, string>();
            lists[_name] = string.Join(";", TagUids);
            var entity = new Entity(schema);
            entity.Set(FieldName, lists);
            _view.SetEntity(entity);
        }

        private static Schema CreateSchema()
        {
            var builder = new SchemaBuilder(SchemaGuid);
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.SetSchemaName("SmartViewTags");
            builder.AddMapField(FieldName, typeof(string), typeof(string));
            return builder.Finish();
        }
    }
}
