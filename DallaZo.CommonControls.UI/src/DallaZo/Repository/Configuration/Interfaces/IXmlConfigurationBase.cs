namespace DallaZo.Repository.Configuration.Interfaces
{
    /// <summary>
    /// A configuration kept as an XML file, known by its GUID and name; IsValid tells whether the
    /// project has all it names.
    /// </summary>
    public interface IXmlConfigurationBase
    {
        bool IsValid { get; set; }

        string ConfigurationName { get; }

        string GUID { get; }
    }
}
