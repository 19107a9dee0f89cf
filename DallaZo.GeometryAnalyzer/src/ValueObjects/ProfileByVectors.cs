namespace DallaZo.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// A closed profile given by its corner points in order.
    /// </summary>
    public class ProfileByVectors
    {
    }
}
