/*
 * Pairs a split curve with the six side directions of a profile. The constructor stores the curve
 * as given and derives each pair of opposite sides from one input direction and its negation.
 */
using Autodesk.Revit.DB;
using DallaZo.GeometryAnalyzer.ValueObjects;

namespace DallaZo.SplitExtentions.Providers.MainSplitLineAndDirsByOrientation
{
    /// <summary>
    /// 分割線と、対象プロファイルの位置ベクトルを保持するクラス。
    /// </summary>
    public class SplitLineAndDirs
	{
		#region プロパティ
        /// <summary>
        /// 分割線
        /// </summary>
        public Curve SplitCurve { get; private set; }

        /// <summary>
        /// 対象プロファイルの位置ベクトル
        /// </summary>
        public PositionVectors PV { get; private set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="splitCurve">対象プロファイルに対する分割線</param>
        /// <param name="bottomToTop">下から上への方向</param>
        /// <param name="leftToRight">左から右への方向</param>
        /// <param name="normal">対象プロファイルの法線方向</param>
        public SplitLineAndDirs(Curve splitCurve, XYZ bottomToTop, XYZ leftToRight, XYZ normal)
		{
			SplitCurve = splitCurve;
            // A null input direction leaves both of its paired sides null instead of throwing. For
            // example, leftToRight (1,0,0) gives Right (1,0,0) and Left (-1,0,0).
            PV = new PositionVectors
            {
                Left = leftToRight?.Negate(),
                Right = leftToRight,
                Bottom = bottomToTop?.Negate(),
                Top = bottomToTop,
                Back = normal?.Negate(),
                Front = normal
            };
        }
		#endregion
	}
}
