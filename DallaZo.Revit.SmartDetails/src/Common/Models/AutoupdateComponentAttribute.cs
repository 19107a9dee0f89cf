using System;

namespace DallaZo.Revit.SmartDetails.Common.Models
{
    /// <summary>
    /// Names a component of the add-in that the auto-update may replace; the assembly lists one
    /// attribute per component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AutoupdateComponentAttribute : Attribute
    {
        public AutoupdateComponentAttribute(string componentName)
        {
            ComponentName = componentName;
        }

        public string ComponentName { get; }
    }
}
