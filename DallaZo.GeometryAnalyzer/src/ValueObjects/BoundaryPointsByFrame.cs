namespace DallaZo.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// The corner points of an element's outline in its own frame.
    /// </summary>
    public class BoundaryPointsByFrame
    {
    }
}
