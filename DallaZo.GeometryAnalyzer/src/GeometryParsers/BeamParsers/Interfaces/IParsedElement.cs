namespace DallaZo.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    /// <summary>
    /// An element whose geometry was parsed for the cut parsers.
    /// </summary>
    public interface IParsedElement
    {
    }
}
