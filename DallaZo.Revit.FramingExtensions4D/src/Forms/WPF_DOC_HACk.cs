/*
 * Holds a reference to a Revit Document. The parameterless constructor leaves ProjectDocument null
 * until it is assigned through the property.
 */
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    public class WPF_DOC_HACk
    {
        private Document _projectDocument;
        public Document ProjectDocument { get => _projectDocument; set => _projectDocument = value; }

        public WPF_DOC_HACk()
        { }
        public WPF_DOC_HACk(Document projectDocument)
        {
            this.ProjectDocument = projectDocument;
        }
    }
}
