using System;
using System.Collections.Generic;
using System.Drawing;

namespace Ac.AppApi.Models.Menu
{
    /// <summary>
    /// The menu an add-in gives a docking host: its groups in display order.
    /// </summary>
    [Serializable]
    public class DocableMenu
    {
        public List<DocableMenuGroup> MenuGroups { get; set; } = new List<DocableMenuGroup>();
    }

    /// <summary>
    /// A titled group of menu items.
    /// </summary>
    [Serializable]
    public class DocableMenuGroup
    {
        public DocableMenuGroupDefinition Definition { get; set; } = new DocableMenuGroupDefinition();
        public List<DockableMenuItem> MenuItems { get; set; } = new List<DockableMenuItem>();
    }

    [Serializable]
    public class DocableMenuGroupDefinition
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// A menu item: the host runs the class of the assembly at the path when it is chosen.
    /// </summary>
    [Serializable]
    public class DockableMenuItem
    {
        public DockableMenuItem(string id, string caption, string assemblyPath, string className, Bitmap image = null)
        {
            Id = id;
            Caption = caption;
            AssemblyPath = assemblyPath;
            ClassName = className;
            Image = image;
        }

        public string Id { get; }
        public string Caption { get; }
        public string AssemblyPath { get; }
        public string ClassName { get; }
        public Bitmap Image { get; }
        public Bitmap LargeImage { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
    }
}
