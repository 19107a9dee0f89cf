namespace DallaZo.GeometryAnalyzer.Models {
  /// <summary>
  /// How two curves relate: unconnected, equal, or sharing a common part. FullJacObliqueP2_P1: a
  /// curve of one roof lies fully on another roof's face, across it (a valley where a roof meets
  /// another's slope); its beam runs from the valley's upper end P2 down to its lower end P1.
  /// </summary>
  public enum CurvesConnectionType {
    None,
    AreEqual,
    Common,
    FullJacObliqueP2_P1
  }
}
