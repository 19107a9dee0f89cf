using System.ComponentModel;

namespace DallaZo.Revit.Extentions.Common.Controls.Modify2MenuCommands.OrientationForm
{
    /// <summary>
    /// A second text of an enumeration value, beside its main one.
    /// </summary>
    public class LocalizedAttributeSecondary : DescriptionAttribute
    {
    }
}
