namespace DallaZo.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes
{
    /// <summary>
    /// One cut that a cut parser found on an element.
    /// </summary>
    public interface ICut
    {
    }
}
