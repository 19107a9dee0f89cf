/*
 * Binds the definitions of a shared-parameter file to document categories. Each entry point points
 * the application's SharedParametersFilename at the file and opens it. It collects every group's
 * definitions into a dictionary of SharedParameters.Definition keyed by group name, then by
 * parameter name. Each group's dictionary is passed to SharedParameters.CreateSharedParametersNew,
 * and the previous filename is restored in a finally block. CreateSharedParameters fixes the group
 * for four named parameters. CreateSharedParametersFromTemplateFile takes the group and type flag
 * from each group's name through ParseGroupName. Exceptions are swallowed throughout.
 */
using Autodesk.Revit.DB;
using DallaZo.Revit.Extentions.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Программа для создания общих параметров
    /// </summary>
    public static class SharedParametersUtilities
    {

        /// <summary>
        /// 
        /// Создание общих параметров
        /// 
        /// </summary>
        public static void CreateSharedParameters(
            Document doc,
            List<Category> categories,
            string fullFileName,
            BuiltInParameterGroup parameterGroup = BuiltInParameterGroup.PG_DATA)
        {
            // A null or empty category list does nothing.
            if (categories != null && categories.Count > 0)
            {
                try
                {
                    // путь до общих параметров

                    if (File.Exists(fullFileName))
                    {
                        Dictionary<string, Dictionary<string, SharedParameters.Definition>> sharedDefinitionsGroupsDict  = new Dictionary<string, Dictionary<string, SharedParameters.Definition>>();

                        // Both sets are filled from the same list, so they hold the same
                        // categories. The four named parameters below use the second set.
                        var elementsCategories = new CategorySet();
                        categories.ForEach(x => elementsCategories.Insert(x));

                        var elementAndAssemblyCategories = new CategorySet();
                        categories.ForEach(x => 
                        {
                            elementAndAssemblyCategories.Insert(x);
                        });

                        // прежнее имя файла общих параметров
                        var oldFile = doc.Application.SharedParametersFilename;

                        try
                        {

                            // OpenSharedParameterFile reads whichever file is currently set, so
                            // the filename must be switched first.
                            doc.Application.SharedParametersFilename = fullFileName;

                            DefinitionFile defFile = doc.Application.OpenSharedParameterFile();
                            // A null file leaves the dictionary empty, so nothing is created, but
                            // the filename is still restored.
                            if (defFile != null)
                            {
                                foreach (DefinitionGroup group in defFile.Groups)
                                {
                                    sharedDefinitionsGroupsDict.Add(group.Name, new Dictionary<string, SharedParameters.Definition>());
                                    foreach (ExternalDefinition extDefinition in group.Definitions)
                                    {
                                        if (extDefinition != null)
                                        {
                                            // These two go to PG_DATA whatever parameterGroup the
                                            // caller passed.
                                            if (extDefinition.Name == "FM HostMemberSortMark" || extDefinition.Name == "Framing Member Volume")
                                            {
                                                sharedDefinitionsGroupsDict[group.Name][extDefinition.Name] = new SharedParameters.Definition(extDefinition.Name, extDefinition.ParameterType, elementAndAssemblyCategories, BuiltInParameterGroup.PG_DATA, true);
                                            }
                                            else if (extDefinition.Name == "FM SC Height Parameter Name" || extDefinition.Name == "FM SC Width Parameter Name")
                                            {
                                                // These two get an extra true in the position where
                                                // CreateSharedParametersFromTemplateFile passes its
                                                // type flag.
                                                sharedDefinitionsGroupsDict[group.Name][extDefinition.Name] = new SharedParameters.Definition(extDefinition.Name, extDefinition.ParameterType, elementAndAssemblyCategories, BuiltInParameterGroup.PG_ADSK_MODEL_PROPERTIES, true, true);
                                            }
                                            else
                                            {
                                                // Every other definition uses the caller's
                                                // parameterGroup and the plain category set.
                                                sharedDefinitionsGroupsDict[group.Name][extDefinition.Name] = new SharedParameters.Definition(extDefinition.Name, extDefinition.ParameterType, elementsCategories, parameterGroup, true);
                                            }
                                        }
                                    }
                                }
                            }

                            string createdParamaters = string.Empty;

                            if (elementsCategories != null && elementsCategories.Size > 0)
                            {
                                foreach (KeyValuePair<string, Dictionary<string, SharedParameters.Definition>> groupDefination in sharedDefinitionsGroupsDict)
                                {
                                    // One call per group from the file, each given the file path
                                    // and that group's definitions.
                                    SharedParameters.CreateSharedParametersNew(
                                        doc,
                                        fullFileName,
                                        groupDefination.Key,
                                        groupDefination.Value
                                        );
                                }
                                createdParamaters = SharedParameters.CreatedParameters;
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // Runs even after a swallowed exception, so the application's
                            // shared-parameter file is put back in every case that reaches this
                            // try.
                            doc.Application.SharedParametersFilename = oldFile;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 
        /// Create shared parameters doesn't change current SharedParametersFile 
        /// 
        /// </summary>
        public static void CreateSharedParametersDoNotMakeCurrent
            (Document doc,
            string libraryPath,
            string fileName,
            List<Category> forCategories,
            BuiltInParameterGroup parameterGroup = BuiltInParameterGroup.PG_DATA, 
            bool createAllAsTypeParameters = false,
            Func<DefinitionGroup, ExternalDefinition, bool> parameterFilter = null
            )
        {
            try
            {
                // remove not set categories
                forCategories.RemoveAll(cat => cat == null);
                // The caller's category list has already been changed in place by the RemoveAll
                // above.
                string fullFileName = Path.Combine(libraryPath, fileName);

                if (File.Exists(fullFileName))
                {
                    // The filename is saved and restored around the call as well as inside
                    // CreateSharedParametersFromTemplateFile.
                    string oldFile = doc.Application.SharedParametersFilename;
                    CreateSharedParametersFromTemplateFile(doc, forCategories, fullFileName, parameterGroup,  createAllAsTypeParameters, parameterFilter);
                    doc.Application.SharedParametersFilename = oldFile;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each group's name selects the parameter group and whether its definitions are type
        /// parameters. The optional filter picks which definitions are created.
        /// </summary>
        public static void CreateSharedParametersFromTemplateFile(Document doc, List<Category> categories, string fullFileName,
            BuiltInParameterGroup defaultParameterGroup = BuiltInParameterGroup.PG_DATA, bool createAllAsTypeParameters = false,
            Func<DefinitionGroup, ExternalDefinition, bool> parameterFilter = null)
        {
            if (parameterFilter == null)
            {
                // With no filter given, every definition in the file is accepted.
                parameterFilter = new Func<DefinitionGroup, ExternalDefinition, bool>((x, y) => { return true; });
            }
            if (categories != null && categories.Count > 0)
            {
                try
                {
                    if (File.Exists(fullFileName))
                    {
                        var sharedDefinitionsGroupsDict = new Dictionary<string, Dictionary<string, SharedParameters.Definition>>(); 
                        var elementsCategories = new CategorySet();
                        categories.ForEach(x => elementsCategories.Insert(x));
                        string oldFile = doc.Application.SharedParametersFilename;
                        try
                        {
                            doc.Application.SharedParametersFilename = fullFileName;
                            var defFile = doc.Application.OpenSharedParameterFile();
                            if (defFile != null)
                            {
                                foreach (DefinitionGroup group in defFile.Groups)
                                {
                                    bool isTypeParameter = false;
                                    // Example: a group named "PG_GEOMETRY Type" gives PG_GEOMETRY
                                    // with the type flag set. A group named "Dimensions" gives
                                    // defaultParameterGroup with the flag unset.
                                    BuiltInParameterGroup parameterGroup = ParseGroupName(group.Name, defaultParameterGroup, out isTypeParameter);
                                    // Added before filtering, so a group whose definitions are all
                                    // rejected still passes an empty dictionary to
                                    // CreateSharedParametersNew.
                                    sharedDefinitionsGroupsDict.Add(group.Name, new Dictionary<string, SharedParameters.Definition>());
                                    // createAllAsTypeParameters can only turn the flag on, never
                                    // off.
                                    isTypeParameter = isTypeParameter | createAllAsTypeParameters;
                                    foreach (ExternalDefinition extDefinition in group.Definitions)
                                    {
                                        if (extDefinition != null)
                                        {
                                            if (parameterFilter(group, extDefinition))
                                            {
                                                sharedDefinitionsGroupsDict[group.Name][extDefinition.Name] = new SharedParameters.Definition(extDefinition.Name, extDefinition.ParameterType, elementsCategories, parameterGroup, true, isTypeParameter);
                                            }
                                        }
                                    }
                                }
                            }
                            if (elementsCategories != null && elementsCategories.Size > 0)
                            {
                                foreach (KeyValuePair<string, Dictionary<string, SharedParameters.Definition>> groupDefination in sharedDefinitionsGroupsDict)
                                {
                                    SharedParameters.CreateSharedParametersNew(
                                        doc,
                                        fullFileName,
                                        groupDefination.Key,
                                        groupDefination.Value
                                        );
                                }
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            doc.Application.SharedParametersFilename = oldFile;
                        }
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Only the first space-separated word is tried as a BuiltInParameterGroup name, using
        /// Enum.TryParse, which is case-sensitive here. A numeric first word also parses. The
        /// second word counts as "type" in any letter case.
        /// </summary>
        private static BuiltInParameterGroup ParseGroupName(string parameterName, BuiltInParameterGroup defaultParameterGroup, out bool isTypeParameter)
        {
            isTypeParameter = false;
            try
            {
                string[] words = parameterName.Split(' ');
                if(words.Length > 0)
                {
                    BuiltInParameterGroup builtInParameterGroup = BuiltInParameterGroup.INVALID;
                    if (Enum.TryParse(words[0], out builtInParameterGroup))
                    {
                        if (words.Length > 1 && words[1].ToLower() == "type")
                        {
                            isTypeParameter = true;
                        }
                        return builtInParameterGroup;
                    }
                }
            }
            catch
            {

            }
            // Used when the first word is not an enum value, or when the name is null and the
            // exception is swallowed. In both cases isTypeParameter stays false.
            return defaultParameterGroup;
        }
    }
}
