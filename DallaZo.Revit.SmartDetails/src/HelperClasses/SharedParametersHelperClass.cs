/*
 * Binds shared parameters from text definition files to categories of the active document.
 * CreateSharedparameters sorts the allowed host categories into Parts (parent) and all others
 * (child), then passes each file and category list to CreateSharedParametersFromFile. That method
 * works on a copy of the file in the application data folder and calls
 * CreateSharedParametersInGroups, which builds one Definition per entry and creates them group by
 * group. The application's SharedParametersFilename is shared session state: it is pointed at the
 * copy for reading and set back afterwards. Failures are swallowed silently.
 * SetSharedParameterValues stamps a single element with the current time and a configuration name.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using DallaZo.ElementExtentions;
using DallaZo.ElementUtils;
using DallaZo.Revit.Extentions;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.SmartDetails.Resources;
using DallaZo.Utilities.AppDomainUtils;
using SmartDetails = DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails;
using Dimension = Autodesk.Revit.DB.Dimension;
using Definition = DallaZo.Revit.Extentions.Utilities.SharedParameters.Definition;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;

using DallaZo.Revit.WPFStyles;
using System.Runtime.CompilerServices;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    public static class SharedParametersHelperClass
    {
        #region Shared
        #region Create Shared Parameters

        /// <summary>
        /// Creates every shared parameter the tool needs in the active document. It may be run
        /// again, since each file is bound to whatever categories are passed at the time.
        /// </summary>
        public static void CreateSharedparameters(UIApplication uiApp)
        {
            #region MEP Hangers
            // The hanger file is handled only in the MEP hangers tool mode. It is bound to
            // fabrication hangers through a separate utility that, judging by its use here, does
            // not switch the current shared parameter file.
            var isMEPHanger = SmartDetailsToolTypeExtensions.IsMepHanges(SmartDetailsGlobalSettings.SmartDetailsToolType);

            if (isMEPHanger)
            {
                try
                {
                    SharedParametersUtilities.CreateSharedParametersDoNotMakeCurrent(uiApp.ActiveUIDocument.Document, ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), "T4R_MEP_Hangers_FAB_SharedParameters.txt", new List<Category> { CategoryUtils.GetCategory(uiApp.ActiveUIDocument.Document, BuiltInCategory.OST_FabricationHangers) });
                }
                catch
                { }
            }
            #endregion

            #region SD

            #region Categories

            List<Category> categories = new List<Category>();
            List<Category> parentCategories = new List<Category>();
            // Only the Parts category counts as a parent host; every other allowed category that
            // resolves in this document goes to the child list.
            HashSet<int> parentHostElementsCategoriesIntegerValues = new HashSet<int> { (int)BuiltInCategory.OST_Parts };
            HashSet<int> allowedHostCategories = SmartDetailSupportedCategories.GetAllowedHostCategoryHashSet();
            foreach (int bic in allowedHostCategories)
            {
                Category cat = CollectorUtils.GetCategory(uiApp.ActiveUIDocument.Document, bic);
                // Category ids that do not resolve to a category in this document are skipped, so
                // the lists may be shorter than the allowed set, or empty.
                if (cat != null)
                {
                    if (parentHostElementsCategoriesIntegerValues.Contains(cat.Id.IntegerValue))
                    {
                        parentCategories.Add(cat);
                    }
                    else
                    {
                        categories.Add(cat);
                    }
                }
            }
            #endregion

            #region SD

            #region Parent SD
            // Parts receive the Part and CLT files with the last argument false, so these
            // parameters are not also bound to the detail categories.
            CreateSharedParametersFromFile(uiApp, "PartSharedParameters.txt", new List<Category> { Category.GetCategory(uiApp.ActiveUIDocument.Document, BuiltInCategory.OST_Parts) }, false);
            CreateSharedParametersFromFile(uiApp, "CLTSharedParameters.txt", new List<Category> { Category.GetCategory(uiApp.ActiveUIDocument.Document, BuiltInCategory.OST_Parts) }, false);


            // If no parent category resolved, this list is empty and the call binds nothing,
            // because CreateSharedParametersInGroups returns at once on an empty list.
            CreateSharedParametersFromFile(uiApp, "DetailsSharedParameters.txt", parentCategories, false);

            #endregion

            #region Child SD

            // Child hosts use the default flag true, so the same details file is also bound to the
            // detail categories in a second pass.
            CreateSharedParametersFromFile(uiApp, "DetailsSharedParameters.txt", categories);

            #endregion
            #endregion
            #endregion

        }

        /// <summary>
        /// Ensures a local copy of a definition file exists, binds it to the given categories, and
        /// optionally binds it again to the detail categories. The user's shared parameter file
        /// path is saved first and restored at the end.
        /// </summary>
        private static void CreateSharedParametersFromFile(UIApplication uiApp, string fileName, List<Category> categories, bool createSharedParametersAndForDetailsCategories = true)
        {
            #region Create Details CreatedParameter


            try
            {
                string folder = ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial();
                string orifullFileName = Path.Combine(ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), fileName);
                string fullFileName = Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), fileName);

                // The library file is copied only when no copy exists yet. An existing copy in the
                // application data folder is reused as it is, so later changes to the library file
                // do not reach it.
                if (!File.Exists(fullFileName))
                {
                    File.Copy(orifullFileName, fullFileName, true);
                }

                // The path is saved before any change. CreateSharedParametersInGroups switches
                // SharedParametersFilename and resets it only to the copied file, so the restore
                // below is what returns the user's own file.
                string currentShared = uiApp.ActiveUIDocument.Document.Application.SharedParametersFilename;
                // The copied file is passed both as the source and as the value to reset to, so
                // the inner reset leaves the copy current until the restore below.
                CreateSharedParametersInGroups(uiApp.ActiveUIDocument.Document, categories, fullFileName, fullFileName, false);

                if (createSharedParametersAndForDetailsCategories)
                {
                    List<Category> detailsCategories = GLOBAL_DIMENSION_SETTINGS.GetDetailsCategoriesForSharedParameters(uiApp.ActiveUIDocument.Document);

                    // The second pass uses isDetailParameter true, which changes which names are
                    // bound and under which parameter group.
                    CreateSharedParametersInGroups(uiApp.ActiveUIDocument.Document, detailsCategories, fullFileName, fullFileName, true);
                }

                //Set to original
                uiApp.ActiveUIDocument.Document.Application.SharedParametersFilename = currentShared;
            }
            catch
            {

            }


            #endregion


        }

        /// <summary>
        /// Collects the definitions of a shared parameter file into a dictionary keyed by group
        /// name and then parameter name, and creates them for the given categories. Null or empty
        /// categories, or a missing file, do nothing.
        /// </summary>
        private static void CreateSharedParametersInGroups(Document doc, List<Category> categories, string fullFileName, string oriShared, bool isDetailParameter = false)
        {
            if (categories != null && categories.Count > 0)
            {

                try
                {
                    if (File.Exists(fullFileName))
                    {
                        BuiltInParameterGroup groupParameter = BuiltInParameterGroup.PG_DATA;

                        // The outer key is the definition group name and the inner key is the
                        // parameter name. Assigning by index means a repeated parameter name in a
                        // group keeps only the last entry.
                        var dicDefinitions = new Dictionary<string, Dictionary<string, Definition>>();

                        CategorySet elementsCategories = new CategorySet();
                        categories.ForEach(x => elementsCategories.Insert(x));

                        // Revit opens the file named by SharedParametersFilename, so the path must
                        // be set before OpenSharedParameterFile is called.
                        doc.Application.SharedParametersFilename = fullFileName;
                        DefinitionFile shared_parameter_file = doc.Application.OpenSharedParameterFile();

                        // A file that cannot be opened returns null, which leaves the dictionary
                        // empty. Nothing is created, but the filename is still reset below.
                        if (shared_parameter_file != null)
                        {
                            foreach (DefinitionGroup definitionGroup in shared_parameter_file.Groups)
                            {
                                dicDefinitions.Add(definitionGroup.Name, new Dictionary<string, Definition>() { });
                                foreach (ExternalDefinition def in definitionGroup.Definitions)
                                {
                                    if (def != null)
                                    {
                                        // On detail categories DC, DETAILS_CREATED and
                                        // SDConfiguration are never bound. FM goes under identity
                                        // data, the others under construction.
                                        if (isDetailParameter)
                                        {
                                            if (def.Name == GLOBAL_DIMENSION_SETTINGS.FM)
                                            {
                                                groupParameter = BuiltInParameterGroup.PG_IDENTITY_DATA;

                                                dicDefinitions[definitionGroup.Name][def.Name] = new Definition(def.Name, def.ParameterType, elementsCategories, groupParameter, true, false);
                                            }

                                            // PDConfiguration is not in this exclusion list, so on
                                            // detail categories it is bound under construction
                                            // like any other ordinary name.
                                            if (def.Name != GLOBAL_DIMENSION_SETTINGS.FM
                                                && def.Name != GLOBAL_DIMENSION_SETTINGS.DC
                                                && def.Name != GLOBAL_DIMENSION_SETTINGS.DETAILS_CREATED
                                                && def.Name != GLOBAL_DIMENSION_SETTINGS.SDConfiguration)
                                            {
                                                groupParameter = BuiltInParameterGroup.PG_CONSTRUCTION;

                                                dicDefinitions[definitionGroup.Name][def.Name] = new Definition(def.Name, def.ParameterType, elementsCategories, groupParameter, true, false);
                                            }
                                        }
                                        else
                                        {
                                            // Host categories: FM goes under identity data, and
                                            // every name not handled by a branch below goes under
                                            // construction through the shared assignment at the
                                            // end.
                                            if (def.Name == GLOBAL_DIMENSION_SETTINGS.FM)
                                            {
                                                groupParameter = BuiltInParameterGroup.PG_IDENTITY_DATA;
                                            }
                                            else if (def.Name == GLOBAL_DIMENSION_SETTINGS.SDConfiguration)
                                            {
                                                groupParameter = BuiltInParameterGroup.PG_CONSTRUCTION;
                                                // SDConfiguration is bound only when the list holds
                                                // no Parts category, so only the child call binds
                                                // it. It is the only entry created with the last
                                                // flag set to true.
                                                var anyParent = categories.Any(c => c.Id.IntegerValue == (int)BuiltInCategory.OST_Parts);

                                                if (anyParent)
                                                {
                                                    continue;
                                                }
                                                dicDefinitions[definitionGroup.Name][def.Name] = new Definition(def.Name, def.ParameterType, elementsCategories, groupParameter, true, true);
                                                continue;
                                            }
                                            else if (def.Name == GLOBAL_DIMENSION_SETTINGS.PDConfiguration)
                                            {
                                                groupParameter = BuiltInParameterGroup.PG_CONSTRUCTION;
                                                // PDConfiguration is the reverse of SDConfiguration:
                                                // it is bound only when Parts is in the list. For
                                                // example, the parent call with Parts binds it, and
                                                // the child call skips it.
                                                var anyParent = categories.Any(c => c.Id.IntegerValue == (int)BuiltInCategory.OST_Parts);
                                                if (!anyParent)
                                                {
                                                    continue;
                                                }
                                                dicDefinitions[definitionGroup.Name][def.Name] = new Definition(def.Name, def.ParameterType, elementsCategories, groupParameter, true, false);

                                                continue;
                                            }
                                            else
                                            {
                                                groupParameter = BuiltInParameterGroup.PG_CONSTRUCTION;
                                            }

                                            // Only FM and the names with no special case reach
                                            // this line, using the group chosen just above.
                                            dicDefinitions[definitionGroup.Name][def.Name] = new Definition(def.Name, def.ParameterType, elementsCategories, groupParameter, true, false);
                                        }

                                    }
                                }
                            }
                        }

                        string createdParameters = "";

                        if (elementsCategories != null && elementsCategories.Size > 0)
                        {
                            foreach (var groupDefinitions in dicDefinitions)
                            {
                                // Creates one batch per definition group, with the copied file
                                // path and group name identifying where the definitions come from.
                                Extentions.Utilities.SharedParameters.CreateSharedParametersNew(doc, fullFileName, groupDefinitions.Key, groupDefinitions.Value, false, false, true);
                            }

                            createdParameters = Extentions.Utilities.SharedParameters.CreatedParameters;
                        }
                        //Set to original
                        doc.Application.SharedParametersFilename = oriShared;

                    }
                }
                catch
                {

                }
                #endregion


            }
        }
        #endregion



        #region Set Parameters
        /// <summary>
        /// Writes the current local time to DETAILS_CREATED and the configuration name to DC on the
        /// element. A null element writes nothing. If dConfig is null, the time is already written
        /// when the second write throws and the exception is swallowed.
        /// </summary>
        public static void SetSharedParameterValues(Element element, FramingExtensions4D.Forms.SmartDetails.VM.Tabs.SmartDetailsConfiguration dConfig)
        {
            try
            {
                // DateTime.ToString() uses the current culture, so the stored text format depends
                // on the machine's regional settings.
                DateTime dt = DateTime.Now;
                if (element != null)
                {
                    ParameterUtilsAc.SetParameterValue(element, GLOBAL_DIMENSION_SETTINGS.DETAILS_CREATED, dt.ToString());
                    ParameterUtilsAc.SetParameterValue(element, GLOBAL_DIMENSION_SETTINGS.DC, dConfig.ConfigurationName);
                }
            }
            catch
            { }
        }


        #endregion

    }
}
