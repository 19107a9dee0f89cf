namespace DallaZo.CommonControls.DTO
{
    /// <summary>
    /// Kind of a configuration folder.
    /// </summary>
    public enum PathType
    {
        Shared
    }
}
