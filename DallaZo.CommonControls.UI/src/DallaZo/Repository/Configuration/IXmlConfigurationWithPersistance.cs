namespace DallaZo.Repository.Configuration
{
    /// <summary>
    /// A configuration of type T that its window reads from and writes back to its XML file.
    /// </summary>
    public interface IXmlConfigurationWithPersistance<T> where T : class
    {
    }
}
