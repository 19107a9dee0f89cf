/*
 * Extends IParsedElement with settable geometry: a profile contour, corner points by frame, and a
 * list of ICut, the same type ICutParser returns.
 */
using DallaZo.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using DallaZo.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using DallaZo.GeometryAnalyzer.Models;
using DallaZo.GeometryAnalyzer.ValueObjects;
using System.Collections.Generic;

namespace DallaZo.GeometryAnalyzer.GeometryParsers.PartParsers {
  public interface IParsedSheat : IParsedElement {
    ProfileByVectors ProfileContour { get; set; }
    BoundaryPointsByFrame CornerPoints { get; set; }
    List<ICut> Cuts { get; set; }
  }
}
