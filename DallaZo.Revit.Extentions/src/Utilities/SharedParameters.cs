using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.Utilities
{
    /// <summary>
    /// Binds the parameters of a shared-parameter file to categories of a document.
    /// </summary>
    public static class SharedParameters
    {
        /// <summary>
        /// The names of the parameters bound, one a line; every call adds to it.
        /// </summary>
        public static string CreatedParameters = string.Empty;

        /// <summary>
        /// What to bind: a parameter of the file, to which categories, in which group, as a type
        /// or an instance parameter. The file's definition already has its kind of value and
        /// visibility, so those are not used here.
        /// </summary>
        public class Definition
        {
            public Definition(string name, ParameterType parameterType, CategorySet categories, BuiltInParameterGroup parameterGroup, bool visible, bool isType = false)
            {
                Name = name;
                Categories = categories;
                ParameterGroup = parameterGroup;
                IsType = isType;
            }

            public string Name { get; }
            public CategorySet Categories { get; }
            public BuiltInParameterGroup ParameterGroup { get; }
            public bool IsType { get; }
        }

        /// <summary>
        /// Binds the definitions found in the group of the file; one already bound gets the new
        /// binding, or with addToExistingCategories keeps its categories too. The file is current
        /// only meanwhile, unless makeCurrent. A transaction is opened when the document has none
        /// open.
        /// </summary>
        public static void CreateSharedParametersNew(Document doc, string sharedParametersFile, string groupName, Dictionary<string, Definition> definitions,
            bool makeCurrent = false, bool clearCreatedParameters = false, bool addToExistingCategories = false)
        {
            if (clearCreatedParameters)
            {
                CreatedParameters = string.Empty;
            }
            string oldFile = doc.Application.SharedParametersFilename;
            Transaction transaction = null;
            try
            {
                doc.Application.SharedParametersFilename = sharedParametersFile;
                DefinitionGroup group = doc.Application.OpenSharedParameterFile()?.Groups.get_Item(groupName);
                if (group == null)
                {
                    return;
                }
                if (!doc.IsModifiable)
                {
                    transaction = new Transaction(doc, "Create shared parameters");
                    transaction.Start();
                }
                foreach (Definition definition in definitions.Values)
                {
                    var external = group.Definitions.get_Item(definition.Name) as ExternalDefinition;
                    if (external == null)
                    {
                        continue;
                    }
                    CategorySet categories = definition.Categories;
                    if (addToExistingCategories && doc.ParameterBindings.get_Item(external) is ElementBinding existing)
                    {
                        categories = new CategorySet();
                        foreach (Category category in definition.Categories.Concat(existing.Categories))
                        {
                            categories.Insert(category);
                        }
                    }
                    Binding binding = definition.IsType ? (Binding)new TypeBinding(categories) : new InstanceBinding(categories);
                    if (doc.ParameterBindings.Insert(external, binding, definition.ParameterGroup)
                        || doc.ParameterBindings.ReInsert(external, binding, definition.ParameterGroup))
                    {
                        CreatedParameters += definition.Name + Environment.NewLine;
                    }
                }
                transaction?.Commit();
            }
            finally
            {
                transaction?.Dispose();
                if (!makeCurrent)
                {
                    doc.Application.SharedParametersFilename = oldFile;
                }
            }
        }
    }
}
