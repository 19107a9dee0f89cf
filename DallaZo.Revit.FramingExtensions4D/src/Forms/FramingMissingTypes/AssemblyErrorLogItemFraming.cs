using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

namespace DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes
{
    /// <summary>
    /// One entry of the missing framing types report.
    /// </summary>
    public class AssemblyErrorLogItemFraming
    {
        public string Message { get; set; }

        /// <summary>
        /// The GUID of the configuration that names the types.
        /// </summary>
        public string FramingUid { get; set; }

        /// <summary>
        /// The types the project lacks (a member may name up to three).
        /// </summary>
        public CommonTypeInfoBase TypeInfo { get; set; }
        public CommonTypeInfoBase TypeInfo2 { get; set; }
        public CommonTypeInfoBase TypeInfo3 { get; set; }

        /// <summary>
        /// Where the configuration window shows the type: "tab -> provider".
        /// </summary>
        public string LocationOnForm { get; set; }
    }
}
