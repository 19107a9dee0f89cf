/*
 * Markup extension that labels each enum value with the Description from its
 * LocalizedAttributeSecondary, and gives an empty string when there is none.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Markup;
using DallaZo.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm;

namespace DallaZo.Revit.FramingExtensions4D.Forms.MarkupExtensions
{
    public class MultilangEnumerationExtensionSecondary : MultilangEnumerationExtension
    {
        public MultilangEnumerationExtensionSecondary(Type enumType) : base(enumType,false)
        {
        }

        public override string GetMultilanguageString(object enumValue)
        {
            if (enumValue!=null)
            {
                // The field is found by the value's name, so an undefined or combined flags value
                // yields null and falls through to the empty result.
                FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());

                if (fi != null)
                {
                    LocalizedAttributeSecondary[] attrs = (LocalizedAttributeSecondary[])fi.GetCustomAttributes(typeof(LocalizedAttributeSecondary), false);

                    // Only the first attribute counts, and an empty description is treated like a
                    // missing one.
                    if ((attrs.Length == 0) || (string.IsNullOrEmpty(attrs[0].Description)))
                        return string.Empty;
                    else
                        return attrs[0].Description;
                }
            }

            return string.Empty;

        }

    }
}
