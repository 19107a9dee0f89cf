using Ac.Mui;
using System.ComponentModel;

namespace DallaZo.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm
{
    /// <summary>
    /// A second localized text of an enumeration value, beside its main one.
    /// </summary>
    public class LocalizedAttributeSecondary : DescriptionAttribute
    {
        private readonly string _defaultValue;

        public LocalizedAttributeSecondary(string displayNameKey, string defaultValue) : base(displayNameKey)
        {
            _defaultValue = defaultValue;
        }

        public override string Description => Localization.GetString(DescriptionValue, _defaultValue);
    }
}
