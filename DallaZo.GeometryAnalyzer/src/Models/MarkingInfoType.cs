/*
 * Lists two marking kinds: Beam, and Dummy.
 */
namespace DallaZo.GeometryAnalyzer.Models {
  public enum MarkingInfoType {
    Beam,
    Dummy
  }
}
