namespace DallaZo.GeometryAnalyzer.Models
{
    /// <summary>
    /// The beam an edge between roof faces takes: a hip on an outer (convex) edge, a valley on an
    /// inner (concave) one, a ridge joist on a level outer edge.
    /// </summary>
    public enum RoofBeamType
    {
        JacAHip,
        JacCHip,
        RidgeJoist
    }
}
