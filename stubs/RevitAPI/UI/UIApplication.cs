// Stand-in for the Revit API (UIApplication, UIDocument, Result): the running Revit session with the
// document open in its user interface.
namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application)
        {
            Application = application;
        }

        public ApplicationServices.Application Application { get; }

        /// <summary>
        /// The document open in the user interface. Stand-in: a test or the example opens it.
        /// </summary>
        public UIDocument ActiveUIDocument { get; set; }
    }

    public partial class UIDocument
    {
        public UIDocument(DB.Document document)
        {
            Document = document;
        }

        public DB.Document Document { get; }

        /// <summary>
        /// Revit has the user place an instance of the type once the command or window that asked
        /// has handed control back; no user is here to place it.
        /// </summary>
        public void PostRequestForElementTypePlacement(DB.ElementType elementType)
        {
        }
    }
}
