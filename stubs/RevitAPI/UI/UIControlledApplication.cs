// Stand-in for the Revit API (UIControlledApplication, ControlledApplication): the application
// handed to an add-in on start-up, with Revit's library paths kept in memory.
using System.Collections.Generic;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        private Dictionary<string, string> _libraryPaths = new Dictionary<string, string>();

        public IDictionary<string, string> GetLibraryPaths() => new Dictionary<string, string>(_libraryPaths);

        public void SetLibraryPaths(IDictionary<string, string> paths) =>
            _libraryPaths = new Dictionary<string, string>(paths);
    }
}

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        public ApplicationServices.ControlledApplication ControlledApplication { get; } =
            new ApplicationServices.ControlledApplication();
    }
}
