namespace DallaZo.Repository.Configuration
{
    /// <summary>
    /// A configuration that is kept as an XML file.
    /// </summary>
    public interface IXmlConfiguration
    {
    }
}
