namespace DallaZo.ElementExtentions.StorageClasses.CNC.DataClasses
{
    /// <summary>
    /// The CNC command given to a machine for a member.
    /// </summary>
    public enum CncCommand
    {
    }
}
