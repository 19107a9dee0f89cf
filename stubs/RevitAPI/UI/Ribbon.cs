// Stand-in for the Revit API (the ribbon: RibbonPanel, RibbonItemData, PushButtonData,
// PulldownButtonData, RibbonItem, PushButton, PulldownButton): the tabs, panels and buttons an
// add-in puts on Revit's ribbon, kept in memory; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }

        internal abstract RibbonItem CreateItem();
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }

        internal override RibbonItem CreateItem() => new PushButton(this);
    }

    public class PulldownButtonData : RibbonItemData
    {
        public PulldownButtonData(string name, string text) : base(name, text)
        {
        }

        internal override RibbonItem CreateItem() => new PulldownButton(this);
    }

    public abstract class RibbonItem
    {
        internal RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ItemText = data.Text;
            ToolTip = data.ToolTip;
        }

        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }

        /// <summary>
        /// Revit refuses a second item of the same name in one panel or pull-down.
        /// </summary>
        internal static void CheckNameIsNew(IEnumerable<RibbonItem> items, string name)
        {
            if (items.Any(i => i != null && i.Name == name))
            {
                throw new ArgumentException("An item named " + name + " already exists.");
            }
        }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
            AvailabilityClassName = data.AvailabilityClassName;
        }

        public string AssemblyName { get; }
        public string ClassName { get; }
        public string AvailabilityClassName { get; set; }
    }

    public class PulldownButton : RibbonItem
    {
        private readonly List<PushButton> _buttons = new List<PushButton>();

        internal PulldownButton(PulldownButtonData data) : base(data)
        {
        }

        public PushButton AddPushButton(PushButtonData buttonData)
        {
            CheckNameIsNew(_buttons, buttonData.Name);
            var button = new PushButton(buttonData);
            _buttons.Add(button);
            return button;
        }

        public void AddSeparator() => _buttons.Add(null);

        public IList<PushButton> GetItems() => _buttons.Where(b => b != null).ToList();

        /// <summary>
        /// Stand-in only: the buttons in the order Revit lists them, with null where a separator
        /// stands.
        /// </summary>
        public IList<PushButton> Layout => _buttons.ToList();
    }

    public class RibbonPanel
    {
        private readonly List<IList<RibbonItem>> _slots = new List<IList<RibbonItem>>();

        internal RibbonPanel(string name)
        {
            Name = name;
            Title = name;
        }

        public string Name { get; }
        public string Title { get; set; }

        public RibbonItem AddItem(RibbonItemData itemData) => Add(itemData)[0];

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2) => Add(item1, item2);

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3) =>
            Add(item1, item2, item3);

        public void AddSeparator() => _slots.Add(new List<RibbonItem>());

        public IList<RibbonItem> GetItems() => _slots.SelectMany(s => s).ToList();

        /// <summary>
        /// Stand-in only: the panel as Revit draws it, slot by slot: one item, a stack of two or
        /// three, or none where a separator stands.
        /// </summary>
        public IList<IList<RibbonItem>> Slots => _slots.ToList();

        private IList<RibbonItem> Add(params RibbonItemData[] itemData)
        {
            var items = new List<RibbonItem>();
            foreach (var data in itemData)
            {
                RibbonItem.CheckNameIsNew(GetItems().Concat(items), data.Name);
                items.Add(data.CreateItem());
            }
            _slots.Add(items);
            return items;
        }
    }
}
