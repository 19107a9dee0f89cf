namespace DallaZo.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>
    /// A rule parameter of a framing configuration tab. Its value may itself hold further tabs.
    /// </summary>
    public class RuleParameterExtended
    {
        public object ValueObject { get; set; }
    }
}
