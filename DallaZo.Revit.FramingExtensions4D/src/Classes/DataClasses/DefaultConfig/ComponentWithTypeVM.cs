/*
 * Holds a list of rule parameters for one component group and forwards change notifications from
 * that list to a single handler field. The constructor only stores the types filter. Init must run
 * before the list is used, because it supplies the document, beam cache and configuration type and
 * creates the list. It also wires the list's property changes to PropertyChangedMy, which passes
 * them on to PropertyChangedHandler. AddEmptyRule appends a label-typed placeholder to that list.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DallaZo.CommonControls.Filtering.Implementations.Persistance;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using DallaZo.Revit.FramingExtensions4D.Config;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using DallaZo.Revit.FramingExtensions4D.Classes.Mark;
using DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes;
using DallaZo.Revit.FramingExtensions4D.Forms.RP;
using DallaZo.Revit.WPFStyles.EventsHandlers;
using DallaZo.Revit.WPFStyles.ObservableCollections;
using Autodesk.Revit.DB;
using Xml_Serialization = System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

public class ComponentWithTypeVM : IRuleParameterExtendedProvider, INotifyPropertyChanged {
   #region

   public static string GroupIdent = "    ";

   #endregion

   /// <summary>
   /// Custom numeric format with up to four optional decimals and no forced digits, so 1.23456
   /// gives "1.2346" and 0.5 gives ".5".
   /// </summary>
   protected static string LengthFormat = "#.####";


   #region Properties and Fields - Interface IRuleParameterExtendedProvider

   private string _tag = null;

   public string TAG {
      get => _tag;
      set => _tag = value;
   }

   private string _displayName = null;


   protected Document _doc;

   /// <summary>
   /// Null until Init or the RuleParameters setter assigns it, so AddEmptyRule needs one of them to
   /// run first.
   /// </summary>
   protected ObservableCollectionEx<RuleParameterExtended> _ruleParameters;

   [Xml_Serialization.XmlIgnore]
   public ObservableCollectionEx<RuleParameterExtended> RuleParameters {
      get => _ruleParameters;
      set => _ruleParameters = value;
   }

   [Xml_Serialization.XmlIgnore] public PropertyChangedEventHandler PropertyChangedHandler;
   private bool _isVisible = true;
   private string _groupName = "Openings";
   private StudType _studsType = StudType.INVALID;

   public string GroupName {
      get => _groupName;
      set => _groupName = value;
   }

   public string DisplayName {
      get => _displayName;
      set => _displayName = value;
   }

   public bool IsVisible {
      get => _isVisible;
      set => _isVisible = value;
   }

   public StudType StudsType {
      get => _studsType;
      set => _studsType = value;
   }

   #endregion

   #region Fields - members

   protected TypesFilter _typesFilter;
   /// <summary>
   /// Starts as a fresh cache of its own, and Init replaces it with the cache passed in.
   /// </summary>
   protected BeamTypesCahce GlobalBeams = new BeamTypesCahce();
   protected ConfigurationType ct = ConfigurationType.NONE;

   #endregion


   #region Constructor

   public ComponentWithTypeVM(TypesFilter typesFilter) {
      _typesFilter = typesFilter;
   }

   protected void Init(Document doc, BeamTypesCahce beamCache, ConfigurationType ct) {
      _doc          = doc;
      GlobalBeams   = beamCache;
      this.ct       = ct;
      // Each call creates a new list, so rules added before a repeated call are dropped, and
      // change notifications come only from the new list.
      _ruleParameters = new ObservableCollectionEx<RuleParameterExtended>();

      // With weak events on, the handler is wrapped and given a callback that detaches it from the
      // list's PropertyChanged, instead of being subscribed directly.
      if (GLOBAL_SETTINGS.USE_WEAK_EVENTS)
         _ruleParameters.SetPropertyChangedEventHandler(EventHandlerUtils
           .MakeWeakSpecial<PropertyChangedEventHandler>(PropertyChangedMy, h => _ruleParameters.PropertyChanged -= h));
else
         _ruleParameters.SetPropertyChangedEventHandler(PropertyChangedMy);
   }

   #endregion


   #region Interface Implementation - INotifyPropertyChanged

   public event PropertyChangedEventHandler PropertyChanged;

   /// <summary>
   /// Passes sender and arguments through unchanged, so listeners see the original source of the
   /// change, and does nothing while PropertyChangedHandler is null.
   /// </summary>
   public virtual void PropertyChangedMy(object sender, PropertyChangedEventArgs e) {
      if (PropertyChangedHandler != null) PropertyChangedHandler.Invoke(sender, e);
   }

   #endregion

   protected void AddEmptyRule() {
      // The name is GroupName plus a fixed suffix, so two empty rules added in the same group
      // share one name.
      RuleParameterExtended ruleEmpty = new RuleParameterExtended {
         Name = GroupName + "ruleEmpty",
         Caption = ""
      };
      ruleEmpty.SetDataType(typeof(Label));
      ruleEmpty.ValueString = "  ";
      RuleParameters.Add(ruleEmpty);
   }
}
