namespace DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes
{
    /// <summary>
    /// One entry of the missing framing types report.
    /// </summary>
    public class AssemblyErrorLogItemFraming
    {
        public string Message { get; set; }
    }
}
