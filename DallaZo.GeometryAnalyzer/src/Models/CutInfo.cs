namespace DallaZo.GeometryAnalyzer.Models {
  /// <summary>
  /// What the cut parsers are given about the cut to compute.
  /// </summary>
  public class CutInfo {
  }
}
