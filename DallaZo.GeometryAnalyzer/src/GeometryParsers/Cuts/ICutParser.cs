/*
 * Declares the per-cut strategy that each IChainedCutParser holds as CutParser: given a parsed
 * element and cut info, it returns a list of cuts.
 */
using DallaZo.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using DallaZo.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using DallaZo.GeometryAnalyzer.Models;
using System.Collections.Generic;

namespace DallaZo.GeometryAnalyzer.GeometryParsers.Cuts {
  /// <summary>
  /// 1 個のカット計算を担う Strategy インターフェース。
  /// </summary>
  public interface ICutParser {
    List<ICut> Calculate( IParsedElement element, CutInfo cutInfo );
  }
}
