using DallaZo.GeometryAnalyzer.ValueObjects;
using DallaZo.SplitExtentions.Enums;

namespace DallaZo.SplitExtentions.Providers.MainSplitLineAndDirsByOrientation
{
    /// <summary>
    /// SplitLineAndDirsByOrientation生成用のプロバイダー引数。
    /// </summary>
    public class SplitLineAndDirsByOrientationProviderArgs
	{
		#region プロパティ
		/// <summary>
		/// 対象プロファイルのプロファイルベクトル
		/// </summary>
		public ProfileByVectors Profile { get; private set; }

        /// <summary>
        /// 対象プロファイルの分割方向
        /// </summary>
        public SplitDirection SplitOrientation { get; private set; }
		#endregion
	}
}
