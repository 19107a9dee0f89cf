// Stand-in for the Revit API (Document.LoadFamily): a family file loaded into the document.
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>
        /// Loads the family of the file, named as the file; false when the document has a family of
        /// that name already. Stand-in: the file's content is not read, so the family comes without
        /// types.
        /// </summary>
        public bool LoadFamily(string filename, out Family family)
        {
            if (!IsModifiable)
            {
                throw new System.InvalidOperationException("The document is not in a transaction.");
            }
            if (!File.Exists(filename))
            {
                throw new System.ArgumentException("The family file does not exist.");
            }
            string name = Path.GetFileNameWithoutExtension(filename);
            family = Elements.OfType<Family>().FirstOrDefault(f => f.Name == name);
            if (family != null)
            {
                return false;
            }
            family = new Family(this) { Name = name };
            return true;
        }
    }
}
