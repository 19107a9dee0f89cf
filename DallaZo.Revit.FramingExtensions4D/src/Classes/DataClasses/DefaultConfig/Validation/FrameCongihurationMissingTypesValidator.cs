/*
 * Reports missing types for frame, opening and details configurations of the main framing form,
 * and shows for each missing type the tab and parameter provider that use it. Each handler filters
 * the static shared log of FramingMissingTypesErrorLoger down to the entries of one configuration
 * GUID. It swaps that filtered list in as the log while the report is open, then puts the shared
 * list back. The report's recheck callback revalidates the configuration and either closes the
 * report or runs the handler again. The report's two buttons load families or build types for the
 * last filtered list, then close the main form.
 */
namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Validation
{
  using System;
  using System.Collections.Generic;
  using DallaZo.ElementUtils.ReflectionUtils;
  using DallaZo.Revit.Extentions.Utilities;
  using DallaZo.Revit.Extentions.InsertElements;
  using DallaZo.Repository.Configuration.Interfaces;
  using DallaZo.Revit.FramingExtensions4D.Classes.Library;
  using DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes;
  using DataClasses.DefaultConfig.LayeredConfigs;
  using DataClasses.DefaultConfig.OpeningModel.Configurations;
  using Autodesk.Revit.DB;
  using System.Linq;
  using System.Windows;
  using DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
  using DataClasses.Details;
  using DataClasses.Opening.OpeningModel;
  using Forms;
  using DallaZo.Revit.WPFStyles.EventsHandlers.WeakAction;
  using Forms.FramingMissingTypes;
  using System.Windows.Controls;

  /// <summary>
  /// One instance is tied to one MainWindow, and creating it takes over that form's frame and
  /// opening change delegates.
  /// </summary>
  public class FrameCongihurationMissingTypesValidator
  {
    private readonly MainWindow _form;
    /// <summary>
    /// Created on the first Load Families click, so the loader captures
    /// GlobalTransaction.Transaction as it is at that moment rather than at construction.
    /// </summary>
    private readonly Lazy<LoadMissingTypesFromLibraryService> _familyLoader;
    private readonly BuildMissingTypesService _typesBuilder;

    /// <summary>
    /// Optional; when null, the button handlers close only the main form.
    /// </summary>
    private readonly WeakAction _closeParentForm;
    /// <summary>
    /// The filtered log list most recently shown in a report. Both button handlers pass this list,
    /// so a click acts on the configuration whose report was opened last.
    /// </summary>
    public List<AssemblyErrorLogItemFraming> _currentConfigurationLogItems = new List<AssemblyErrorLogItemFraming>();

    public FrameCongihurationMissingTypesValidator(MainWindow form, Document doc, WeakAction closeParentForm = null)
    {
      _closeParentForm = closeParentForm;
      _form = form;

      // Plain assignment replaces any handler already set on these delegates, so only the most
      // recently constructed validator receives the form's changes.
      _form.ConfigurationChanged = FrameConfigurationChanged;
      _form.OpenningConfigurationChanged = OpeningConfigurationChanged;

      _familyLoader = new Lazy<LoadMissingTypesFromLibraryService>(() => new LoadMissingTypesFromLibraryService(doc, GlobalTransaction.Transaction));
      _typesBuilder = new BuildMissingTypesService(doc);
    }

    /// <summary>
    /// Handles a change of frame configuration. A null or valid configuration only closes the
    /// framing report; an invalid one gets the location search and the report.
    /// </summary>
    private void FrameConfigurationChanged(FrameConfigurationInfo config)
    {
      try
      {
        // if configuration is bad
        if (config != null && !config.IsValid)
        {
          // get items
          var currentConfigurationLogItems =
            FramingMissingTypesErrorLoger.LogItems.Where(x => x != null).Where(x => x.FramingUid == config.GUID)
              .ToList();

          // if fixed
          if (currentConfigurationLogItems.Count == 0)
          {
            // No log entries for this GUID means nothing is missing any more: the report closes,
            // the configuration is marked valid, and the form's selection handler runs again.
            FramingMissingTypesErrorLoger.CloseForm();
            config.IsValid = true;
            FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x != null && x.FramingUid == config.GUID);
            // The selection handler is called directly with a new, unattached ComboBox as its
            // argument because no real selection event has occurred.
            _form.cbConfigs_SelectionChanged(new ComboBox());
            return;
          }

          // find failure location(tab/nudslabel)

          foreach (var item in _form.WPF.TreeTabs)
          {
            // Every tab and every rule parameter provider is visited, and a later match overwrites
            // LocationOnForm, so a type used in several places shows the last place found.
            foreach (var parameterProvider in item.RuleParamProvider)
            {
              // These lists hold the provider's property values of each kind, and matching runs
              // against each list separately.
              var commonTypesList = parameterProvider.FindPropertiesOfTypeFramingMissingTypesReport<CommonTypeInfoBase>();
              var configurationsList = parameterProvider.FindPropertiesOfTypeFramingMissingTypesReport<SerializedType>();

              // find in common types
              if (commonTypesList.Count > 0)
              {
                foreach (var logItem in currentConfigurationLogItems)
                {
                  if (logItem.TypeInfo != null)
                  {
                    // ReSharper disable once PossibleMultipleEnumeration
                    var equalType = commonTypesList.Find(x => x.Equals(logItem.TypeInfo));
                    var sameType = commonTypesList.Find(x => x == logItem.TypeInfo);
                    // A location is set only when some property equals the type by Equals and some
                    // property also matches it by ==. Example: a type found in tab Walls under
                    // provider Studs gets the location "Walls -> Studs".
                    if (equalType != null && sameType != null)
                    {
                      logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                    }
                  }

                  // TypeInfo2 is searched the same way and, when found, overwrites the location
                  // set for TypeInfo.
                  if (logItem.TypeInfo2 != null)
                  {
                    // ReSharper disable once PossibleMultipleEnumeration
                    var equalType = commonTypesList.Find(x => x.Equals(logItem.TypeInfo2));
                    var sameType = commonTypesList.Find(x => x == logItem.TypeInfo2);
                    if (equalType != null && sameType != null)
                    {
                      logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                    }
                  }
                }
              }

              // find in configurations
              if (configurationsList.Count > 0)
              {
                foreach (var logItem in currentConfigurationLogItems)
                {
                  if (logItem.TypeInfo != null)
                  {
                    // ReSharper disable once PossibleMultipleEnumeration
                    var equalType = configurationsList.Find(x => x.Equals(logItem.TypeInfo));
                    var sameType = configurationsList.Find(x => x == logItem.TypeInfo);
                    if (equalType != null && sameType != null)
                    {
                      logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                    }
                  }

                  if (logItem.TypeInfo2 != null)
                  {
                    // ReSharper disable once PossibleMultipleEnumeration
                    var equalType = configurationsList.Find(x => x.Equals(logItem.TypeInfo2));
                    var sameType = configurationsList.Find(x => x == logItem.TypeInfo2);
                    if (equalType != null && sameType != null)
                    {
                      logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                    }
                  }
                }
              }


            }
          }


          // The shared list is kept aside so that the report and its recheck see only this
          // configuration's entries.
          var sharedLogItems = FramingMissingTypesErrorLoger.LogItems;
          FramingMissingTypesErrorLoger.LogItems = currentConfigurationLogItems;
          // The same list object is kept for the button handlers, so they act on exactly the
          // entries shown in the report.
          _currentConfigurationLogItems = currentConfigurationLogItems;

          var dlg = FramingMissingTypesErrorLoger.GetForm(config.ConfigurationName, _form);
          dlg.buttonLoadFamilies.Click += ButtonLoadFamiliesOnClick;
          dlg.buttonBuildTypes.Click += ButtonBuildTypesOnClick;

          // Refresh is the recheck callback; it works on the filtered list that LogItems holds at
          // that time.
          FramingMissingTypesErrorLoger.ShowReportFraming(_form, config.ConfigurationName, () => Refresh(config), dlg);
          // Runs after ShowReportFraming returns, so LogItems holds only the filtered list while
          // the report is showing; a recheck there replaces this configuration's entries in that
          // list, so they go back into the shared log in place of the old ones.
          sharedLogItems.RemoveAll(x => x != null && x.FramingUid == config.GUID);
          sharedLogItems.AddRange(FramingMissingTypesErrorLoger.LogItems);
          FramingMissingTypesErrorLoger.LogItems = sharedLogItems;
        }
        else
        {
          FramingMissingTypesErrorLoger.CloseForm();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Recheck for a frame configuration. It first drops this GUID's entries from the current
    /// LogItems, which is the filtered list while a report is shown, so old entries do not survive
    /// the recheck.
    /// </summary>
    public void Refresh(FrameConfigurationInfo config)
    {
      try
      {
        FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x.FramingUid == config.GUID);
        // Validity is recomputed against the static document, the global beams cache and the
        // global details.
        config.IsValid = config.IsAllTypesValid(GLOBAL_SETTINGS.DocumentStatic, GLOBAL_SETTINGS.GlobalBeamsCache, GLOBAL_SETTINGS.GlobalDetailsStatic);

        if (config.IsValid)
        {
          FramingMissingTypesErrorLoger.CloseForm();
          _form.cbConfigs_SelectionChanged(new ComboBox());
        }
        else
        {
          // Still invalid, so the handler runs again. The nested call saves the current LogItems,
          // which is the filtered list, and puts it back on return, so the outer call's merge
          // still finds this configuration's entries.
          FrameConfigurationChanged(config);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// The loader is built here on first use. After loading, the main form closes and then the
    /// parent close action runs if one was given; an exception in Load skips both closes.
    /// </summary>
    private void ButtonLoadFamiliesOnClick(object sender, RoutedEventArgs e)
    {
      try
      {
        _familyLoader.Value.Load(_currentConfigurationLogItems);
        _form.Close();
        _closeParentForm?.Execute();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Follows the same sequence as loading, but builds the types for the entries in the last
    /// filtered list.
    /// </summary>
    private void ButtonBuildTypesOnClick(object sender, RoutedEventArgs e)
    {
      try
      {
        _typesBuilder.Build(_currentConfigurationLogItems);
        _form.Close();
        _closeParentForm?.Execute();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Only FrameInfoOpeningConfig and JoinedOpeningConfig are handled. Any other configuration
    /// leaves openingConfig null, and the method then does nothing, not even close a report.
    /// </summary>
    public void OpeningConfigurationChanged(IXmlConfigurationBase configBase, FrameConfigurationData openingConfData)
    {
      try
      {
        IXmlConfigurationBase openingConfig = null;

        if (configBase is FrameInfoOpeningConfig || configBase is JoinedOpeningConfig)
        {
          openingConfig = configBase;
        }

        if (openingConfig != null)
        {
          // if configuration is bad
          if (!openingConfig.IsValid && !string.IsNullOrWhiteSpace(openingConfig.ConfigurationName))
          {
            // get items
            var currentConfigurationLogItems =
              FramingMissingTypesErrorLoger.LogItems.Where(x => x != null).Where(x => x.FramingUid == openingConfig.GUID)
                .ToList();

            // if fixed
            if (currentConfigurationLogItems.Count == 0)
            {
              // Same outcome as the frame path, but this closes the opening-configurations report.
              FramingMissingTypesErrorLoger.CloseFormOpeningConfigurations();
              openingConfig.IsValid = true;
              FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x != null && x.FramingUid == openingConfig.GUID);
              _form.cbConfigs_SelectionChanged(new ComboBox());
              return;
            }

            // find failure location(tab/nudslabel)

            foreach (var item in _form.WPF.TreeTabs)
            {
              foreach (var parameterProvider in item.RuleParamProvider)
              {
                var commonTypesList = parameterProvider.FindPropertiesOfTypeFramingMissingTypesReport<CommonTypeInfoBase>();
                var configurationsList = parameterProvider.FindPropertiesOfTypeFramingMissingTypesReport<SerializedType>();

                // find in common types
                if (commonTypesList.Count > 0)
                {
                  foreach (var logItem in currentConfigurationLogItems)
                  {
                    if (logItem.TypeInfo != null)
                    {
                      // ReSharper disable once PossibleMultipleEnumeration
                      var equalType = commonTypesList.Find(x => x.Equals(logItem.TypeInfo));
                      var sameType = commonTypesList.Find(x => x == logItem.TypeInfo);
                      if (equalType != null && sameType != null)
                      {
                        logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                      }
                    }

                    if (logItem.TypeInfo2 != null)
                    {
                      // ReSharper disable once PossibleMultipleEnumeration
                      var equalType = commonTypesList.Find(x => x.Equals(logItem.TypeInfo2));
                      var sameType = commonTypesList.Find(x => x == logItem.TypeInfo2);
                      if (equalType != null && sameType != null)
                      {
                        logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                      }
                    }

                    // TypeInfo3 is matched here against common-type properties only; the
                    // configuration-list search below checks TypeInfo and TypeInfo2.
                    if (logItem.TypeInfo3 != null)
                    {
                      // ReSharper disable once PossibleMultipleEnumeration
                      var equalType = commonTypesList.Find(x => x.Equals(logItem.TypeInfo3));
                      var sameType = commonTypesList.Find(x => x == logItem.TypeInfo3);
                      if (equalType != null && sameType != null)
                      {
                        logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                      }
                    }
                  }
                }

                // find in configurations
                if (configurationsList.Count > 0)
                {
                  foreach (var logItem in currentConfigurationLogItems)
                  {
                    if (logItem.TypeInfo != null)
                    {
                      // ReSharper disable once PossibleMultipleEnumeration
                      var equalType = configurationsList.Find(x => x.Equals(logItem.TypeInfo));
                      var sameType = configurationsList.Find(x => x == logItem.TypeInfo);
                      if (equalType != null && sameType != null)
                      {
                        logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                      }
                    }

                    if (logItem.TypeInfo2 != null)
                    {
                      // ReSharper disable once PossibleMultipleEnumeration
                      var equalType = configurationsList.Find(x => x.Equals(logItem.TypeInfo2));
                      var sameType = configurationsList.Find(x => x == logItem.TypeInfo2);
                      if (equalType != null && sameType != null)
                      {
                        logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                      }
                    }
                  }
                }


              }
            }

            var sharedLogItems = FramingMissingTypesErrorLoger.LogItems;
            FramingMissingTypesErrorLoger.LogItems = currentConfigurationLogItems;
            _currentConfigurationLogItems = currentConfigurationLogItems;

            // The opening path uses the opening-configurations report form, which is also what its
            // close calls target.
            var dlg = FramingMissingTypesErrorLoger.GetFormOpeningConfigurations(openingConfig.ConfigurationName, _form);
            dlg.buttonLoadFamilies.Click += ButtonLoadFamiliesOnClick;
            dlg.buttonBuildTypes.Click += ButtonBuildTypesOnClick;

            // openingConfData is passed through so that the recheck can resolve the opening's full
            // path.
            FramingMissingTypesErrorLoger.ShowReportFraming(_form, openingConfig.ConfigurationName, () => Refresh(openingConfig, openingConfData), dlg);
            sharedLogItems.RemoveAll(x => x != null && x.FramingUid == openingConfig.GUID);
            sharedLogItems.AddRange(FramingMissingTypesErrorLoger.LogItems);
            FramingMissingTypesErrorLoger.LogItems = sharedLogItems;
          }
          else
          {
            // Reached when the configuration is valid or its name is blank.
            FramingMissingTypesErrorLoger.CloseFormOpeningConfigurations();
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Recheck for an opening configuration, with a validity test that depends on its type. For a
    /// configuration of neither type, IsValid keeps the value it had before.
    /// </summary>
    public void Refresh(IXmlConfigurationBase config, FrameConfigurationData openingConfData)
    {
      try
      {
        // Old entries for this GUID are dropped first, the same as in the frame recheck.
        FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x.FramingUid == config.GUID);

        if (config is FrameInfoOpeningConfig)
        {
          var op = config as FrameInfoOpeningConfig;
          if (op != null)
          {
            // A FrameInfoOpeningConfig is checked against the current structural material type,
            // the global beams cache and its full path within openingConfData.
            config.IsValid = op.IsAllOpeningTypesValid(GLOBAL_STATE.GetCurrentStructuralMaterialType(), GLOBAL_SETTINGS.GlobalBeamsCache, op.GetFullPath(openingConfData));
          }
        }
        if (config is JoinedOpeningConfig)
        {
          var op = config as JoinedOpeningConfig;
          if (op != null)
          {
            // A JoinedOpeningConfig uses the cache's LastSeenTypesFilter instead, and that filter
            // is null when the cache itself is null.
            config.IsValid = op.IsAllOpeningTypesValid(GLOBAL_STATE.GetCurrentStructuralMaterialType(), GLOBAL_SETTINGS.GlobalBeamsCache, GLOBAL_SETTINGS.GlobalBeamsCache?.LastSeenTypesFilter);
          }
        }

        if (config.IsValid)
        {
          FramingMissingTypesErrorLoger.CloseFormOpeningConfigurations();
          _form.cbConfigs_SelectionChanged(new ComboBox());
        }
        else
        {
          // Still invalid, so the opening handler runs again with the same openingConfData.
          OpeningConfigurationChanged(config, openingConfData);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Details counterpart of the frame handler. Entries already fixed by a user selection count as
    /// resolved, and the report lists only the rest.
    /// </summary>
    public void DetailsConfigurationChanged(IXmlConfigurationBase config)
    {
      try
      {
        if (!config.IsValid)
        {

          if (config != null)
          {
            // get items
            var currentConfigurationLogItems =
              FramingMissingTypesErrorLoger.LogItems.Where(x => x != null).Where(x => x.FramingUid == config.GUID)
                .ToList();

            var loggedItemsCount = currentConfigurationLogItems.Count;

            // Example: three logged entries with two fixed by user selection leave one, so the
            // report shows one item. If all three are fixed, the count becomes zero and the
            // configuration is marked valid.
            currentConfigurationLogItems.RemoveAll(x => x.TypeInfo != null && x.TypeInfo.FixedByUserSelection != null);
            currentConfigurationLogItems.RemoveAll(x => x.TypeInfo2 != null && x.TypeInfo2.FixedByUserSelection != null);

            // if fixed
            if (currentConfigurationLogItems.Count == 0)
            {
              FramingMissingTypesErrorLoger.CloseForm();
              config.IsValid = true;
              FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x != null && x.FramingUid == config.GUID);

              // loggedItemsCount is the count before resolved entries are removed. The message
              // appears only when something was reported and all of it is now resolved, so a
              // configuration that had no entries at all closes without a message.
              if (loggedItemsCount > 0)
              {
                MessageBoxUtilities.ShowMessage1("All missing types fixed.", System.Windows.Forms.MessageBoxIcon.Exclamation, true);
              }

              _form.cbConfigs_SelectionChanged(new ComboBox());
              return;
            }

            // find failure location(tab/nudslabel)

            foreach (var item in _form.WPF.TreeTabs)
            {
              foreach (var parameterProvider in item.RuleParamProvider)
              {
                // Only common-type properties are searched for details, and only TypeInfo and
                // TypeInfo2.
                var commonTypesList = parameterProvider.FindPropertiesOfTypeFramingMissingTypesReport<CommonTypeInfoBase>();

                // find in common types
                if (commonTypesList.Count > 0)
                {
                  foreach (var logItem in currentConfigurationLogItems)
                  {
                    if (logItem.TypeInfo != null)
                    {
                      // ReSharper disable once PossibleMultipleEnumeration
                      var equalType = commonTypesList.Find(x => x.Equals(logItem.TypeInfo));
                      var sameType = commonTypesList.Find(x => x == logItem.TypeInfo);
                      if (equalType != null && sameType != null)
                      {
                        logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                      }
                    }

                    if (logItem.TypeInfo2 != null)
                    {
                      // ReSharper disable once PossibleMultipleEnumeration
                      var equalType = commonTypesList.Find(x => x.Equals(logItem.TypeInfo2));
                      var sameType = commonTypesList.Find(x => x == logItem.TypeInfo2);
                      if (equalType != null && sameType != null)
                      {
                        logItem.LocationOnForm = item.Name + " -> " + parameterProvider.DisplayName;
                      }
                    }

                  }
                }
              }
            }

            var sharedLogItems = FramingMissingTypesErrorLoger.LogItems;
            FramingMissingTypesErrorLoger.LogItems = currentConfigurationLogItems;
            _currentConfigurationLogItems = currentConfigurationLogItems;

            var dlg = FramingMissingTypesErrorLoger.GetForm(config.ConfigurationName, _form, true);
            dlg.buttonLoadFamilies.Click += ButtonLoadFamiliesOnClick;
            dlg.buttonBuildTypes.Click += ButtonBuildTypesOnClick;

            // RefreshDetails is the recheck callback.
            FramingMissingTypesErrorLoger.ShowReportFraming(_form, config.ConfigurationName, () => RefreshDetails(config), dlg);
            // Unlike the frame and opening paths, the shared list is put back as it was; this
            // configuration's entries are not replaced with the filtered list's contents.
            FramingMissingTypesErrorLoger.LogItems = sharedLogItems;
          }
        }
        else
        {
          // A valid details configuration closes the report here without running the form's
          // selection handler again.
          FramingMissingTypesErrorLoger.CloseForm();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Only a FrameDetailsConfiguration is rechecked; for any other type this method does nothing.
    /// </summary>
    public void RefreshDetails(IXmlConfigurationBase config)
    {
      if (config is FrameDetailsConfiguration configuration)
      {
        FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x.FramingUid == config.GUID);
        // The new validity decides the next step: DetailsConfigurationChanged closes the report
        // when the configuration is valid, or rebuilds the report from the entries that remain.
        configuration.IsValid = FrameDetailsConfigurationUtils.IsAllTypesValid(configuration, GLOBAL_SETTINGS.GlobalDetailsStatic);

        DetailsConfigurationChanged(config);
      }
    }
  }
}
