namespace DallaZo.ElementExtentions.StorageClasses.CNC
{
    /// <summary>
    /// The ends of a member whose CNC connection command can be inverted.
    /// </summary>
    public enum CncConnectionInverse
    {
        InverseStartConnection,
        InverseEndConnection
    }
}
