using System;
using System.ComponentModel;
using System.Reflection;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Resources.ML
{
    /// <summary>
    /// The smart assemblies' texts, by key; the key's description is the text without a string
    /// table.
    /// </summary>
    public static class SmartAssembliesML
    {
        public static string GetString(SmartAssemblies key)
        {
            FieldInfo field = typeof(SmartAssemblies).GetField(key.ToString());
            return FramingLocalizationUtils.GetString(key.ToString(), field.GetCustomAttribute<DescriptionAttribute>()?.Description);
        }
    }

    public enum SmartAssemblies
    {
        [Description("Setting the view name \"{0}\" failed.")]
        warnSettingAssemblyViewNameFailed
    }
}
