using System;

namespace DallaZo.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>
    /// A rule parameter of a framing configuration tab. Its value may itself hold further tabs.
    /// </summary>
    public class RuleParameterExtended
    {
        public object ValueObject { get; set; }

        public string Name { get; set; }
        public string Caption { get; set; }

        /// <summary>
        /// The value as the row shows it.
        /// </summary>
        public string ValueString { get; set; }

        /// <summary>
        /// The kind of control the row is shown with.
        /// </summary>
        public Type DataType { get; private set; }

        public void SetDataType(Type dataType)
        {
            DataType = dataType;
        }
    }
}
