using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;

namespace DallaZo.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm
{
    /// <summary>
    /// Lists the values of an enumeration with their texts in the tools' language, for a combo box
    /// in XAML.
    /// </summary>
    public class MultilangEnumerationExtension : MarkupExtension
    {
        private readonly Type _enumType;
        private readonly bool _sortByText;

        public MultilangEnumerationExtension(Type enumType, bool sortByText)
        {
            _enumType = enumType;
            _sortByText = sortByText;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var members = Enum.GetValues(_enumType).Cast<object>()
                .Select(value => new EnumerationMember { Value = value, Description = GetMultilanguageString(value) });
            return (_sortByText ? members.OrderBy(member => member.Description) : members).ToArray();
        }

        /// <summary>
        /// The text of a value: the Description of its attribute, else the value's name.
        /// </summary>
        public virtual string GetMultilanguageString(object enumValue)
        {
            FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());
            DescriptionAttribute attribute = fi?.GetCustomAttribute<DescriptionAttribute>(false);
            return attribute?.Description ?? enumValue.ToString();
        }

        public class EnumerationMember
        {
            public object Value { get; set; }

            public string Description { get; set; }
        }
    }
}
