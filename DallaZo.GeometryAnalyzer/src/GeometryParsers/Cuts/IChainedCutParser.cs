using DallaZo.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using DallaZo.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using DallaZo.GeometryAnalyzer.Models;
using System;
using System.Collections.Generic;

namespace DallaZo.GeometryAnalyzer.GeometryParsers.Cuts {
  /// <summary>
  /// IChainedCutParser → ICutParser → ICut の3連鎖。
  /// </summary>
  public interface IChainedCutParser {

    /// <summary>
    /// Decides whether this link handles the element and cut info; otherwise the work passes to the
    /// next link.
    /// </summary>
    Func<IParsedElement, CutInfo, bool> Predicate { get; set; }
    /// <summary>
    /// The following link in the chain; the chain ends where this is null.
    /// </summary>
    IChainedCutParser Next { get; set; }

    /// <summary>
    /// 実際のカット計算を行う Strategy 的なオブジェクト。
    /// </summary>
    ICutParser CutParser { get; set; }

    /// <summary>
    /// チェーン全体を走らせてカット一覧を返す。
    /// </summary>
    List<ICut> Calculate( IParsedElement beam, CutInfo cutInfo );
  }
}
