using System.Windows.Input;
using DallaZo.Revit.WPFStyles.Base;
using DallaZo.Revit.WPFStyles.EventsHandlers.WeakAction;

namespace DallaZo.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// A tab whose add and remove buttons call back to the tree that owns it, passing the tab, so
    /// the owner can add another tab like it or remove this one. The callbacks are weak, so the tab
    /// does not keep its owner alive.
    /// </summary>
    public class TreeViewTabProviderWithAddRemove : TreeViewTabProviderBase
    {
        private ICommand _addTabCommand;
        private ICommand _removeTabCommand;

        public TreeViewTabProviderWithAddRemove(WeakAction<TreeViewTabProviderWithAddRemove> addTabAction, WeakAction<TreeViewTabProviderWithAddRemove> removeTabAction)
        {
            AddTabAction = addTabAction;
            RemoveTabAction = removeTabAction;
        }

        public WeakAction<TreeViewTabProviderWithAddRemove> AddTabAction { get; set; }

        public WeakAction<TreeViewTabProviderWithAddRemove> RemoveTabAction { get; set; }

        /// <summary>
        /// Does nothing when no add callback was given.
        /// </summary>
        public ICommand AddTabCommand
        {
            get { return _addTabCommand ?? (_addTabCommand = new RelayCommand(param => AddTabAction?.Execute(this))); }
        }

        public ICommand RemoveTabCommand
        {
            get { return _removeTabCommand ?? (_removeTabCommand = new RelayCommand(param => RemoveTabAction?.Execute(this))); }
        }
    }
}
