/*
 * Represents a tab whose add and remove commands call back into an owner through weak actions.
 * Each command passes the tab itself, so the owner knows which tab was used. Each command is built
 * lazily on first read and ignores its command parameter.
 */
using System.ComponentModel;
using System.Windows.Input;
using DallaZo.Revit.FramingExtensions4D.Classes.Mark;
using DallaZo.Revit.WPFStyles.Base;
using DallaZo.Revit.WPFStyles.EventsHandlers.WeakAction;
using Xml_Serialization = System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

public class TabWithAddRemoveTabCommands : IRuleParameterExtendedProvider, INotifyPropertyChanged {
   #region Properties and Fields - Interface IRuleParameterExtendedProvider
   /// <summary>
   /// Among these provider members, only DisplayName lacks XmlIgnore and is written by XML
   /// serialization.
   /// </summary>
   [Xml_Serialization.XmlIgnore] public string TAG { get; set; }

   [Xml_Serialization.XmlIgnore] public string GroupName { get; set; }
   public string DisplayName { get; set; }

   [Xml_Serialization.XmlIgnore] public bool IsVisible { get; set; }

   [Xml_Serialization.XmlIgnore] public StudType StudsType { get; set; }

   #endregion


   #region Add-Remove Tabs

   public WeakAction<TabWithAddRemoveTabCommands> AddTabAction { get; set; }
   public WeakAction<TabWithAddRemoveTabCommands> RemoveTabAction { get; set; }

   private ICommand _addTabCommand;

   public ICommand AddTabCommand {
      get {
         // The command is built once on first read, and a value given to the setter is returned
         // instead; setting null makes the next read build a new one.
         if (_addTabCommand == null)
            _addTabCommand = new RelayCommand(param => {
               AddTab(param);
            });

         return _addTabCommand;
      }
      set => _addTabCommand = value;
   }

   private ICommand _removeTabCommand;

   public ICommand RemoveTabCommand {
      get {
         if (_removeTabCommand == null)
            _removeTabCommand = new RelayCommand(param => {
               RemoveTab(param);
            });

         return _removeTabCommand;
      }
      set => _removeTabCommand = value;
   }

   #endregion


   #region Constructor

   public TabWithAddRemoveTabCommands(WeakAction<TabWithAddRemoveTabCommands> addTabAction,
                                      WeakAction<TabWithAddRemoveTabCommands> removeTabAction) {
      AddTabAction = addTabAction;
      RemoveTabAction = removeTabAction;
   }

   #endregion


   #region

   private void AddTab(object o) {
      // A null action makes the command do nothing; otherwise the owner receives this tab, not the
      // command parameter.
      AddTabAction?.Execute(this);
   }

   private void RemoveTab(object o) {
      // Mirrors AddTab: the remove action receives this tab, and a null action makes the command
      // do nothing.
      RemoveTabAction?.Execute(this);
   }

   #endregion


   #region Interface Implementation - INotifyPropertyChanged

   public event PropertyChangedEventHandler PropertyChanged;

   #endregion
}
