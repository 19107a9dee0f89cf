namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// A smart-details configuration: the rules by which details are placed on hosts of one
    /// category. It is kept as an XML file and edited in the configuration tree, whose tabs refresh
    /// their pictures from it.
    /// </summary>
    public class SmartDetailsConfiguration
    {
    }
}
