namespace DallaZo.ElementExtentions.StorageClasses.CNC.DataClasses
{
    /// <summary>
    /// The CNC command given to a machine for a member; None is the default.
    /// </summary>
    public enum CncCommand
    {
        None
    }
}
