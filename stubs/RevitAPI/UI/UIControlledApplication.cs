// Stand-in for the Revit API (UIControlledApplication, ControlledApplication): the application
// handed to an add-in on start-up, with Revit's library paths and the ribbon tabs and panels the
// add-ins make kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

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

        private readonly Dictionary<string, List<RibbonPanel>> _tabs = new Dictionary<string, List<RibbonPanel>>();

        /// <summary>
        /// Adds a tab to the ribbon; Revit refuses a tab name already there.
        /// </summary>
        public void CreateRibbonTab(string tabName)
        {
            if (_tabs.ContainsKey(tabName))
            {
                throw new ArgumentException("The tab " + tabName + " already exists.");
            }
            _tabs.Add(tabName, new List<RibbonPanel>());
        }

        /// <summary>
        /// Adds a panel to a tab made before; Revit refuses a panel name already on the tab.
        /// </summary>
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!_tabs.TryGetValue(tabName, out var panels))
            {
                throw new ArgumentException("The tab " + tabName + " does not exist.");
            }
            if (panels.Any(p => p.Name == panelName))
            {
                throw new ArgumentException("The panel " + panelName + " already exists.");
            }
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) =>
            _tabs.TryGetValue(tabName, out var panels) ? new List<RibbonPanel>(panels) : new List<RibbonPanel>();

        /// <summary>
        /// Stand-in only: the names of the tabs add-ins made, in order.
        /// </summary>
        public IList<string> TabNames => _tabs.Keys.ToList();
    }
}
