// Stand-in for the Revit API (Autodesk.Revit.DB.View): a view of the document, with a name no
// other view has.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class View : Element
    {
        public View(Document document) : base(document) { }

        /// <summary>
        /// Revit refuses a name another view already has.
        /// </summary>
        public override string Name
        {
            get => base.Name;
            set
            {
                if (Document.Elements.OfType<View>().Any(v => v != this && v.Name == value))
                {
                    throw new ArgumentException("Name must be unique. The name is already in use by another view.");
                }
                base.Name = value;
            }
        }
    }
}
