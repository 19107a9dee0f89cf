using System;
using Autodesk.Revit.DB;
using DallaZo.Geometry;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils.WallJoinAnalysis
{
    /// <summary>
    /// A wall T-joined onto another, taken by its core: the core curve and width.
    /// </summary>
    public class TJoinCrossMember
    {
        public TJoinCrossMember(double coreWidth, Curve coreCurve, WallAndInteger info)
        {
            CoreWidth = coreWidth;
            CoreCurve = coreCurve;
            Info = info;
        }

        public double CoreWidth { get; }
        public Curve CoreCurve { get; }
        public WallAndInteger Info { get; }

        /// <summary>
        /// Two T-joins onto the same wall cross it when their cores meet that wall over a common
        /// stretch of it.
        /// </summary>
        public bool IsIntersecting(TJoinCrossMember other)
        {
            if (Info._wall1.Id != other.Info._wall1.Id)
            {
                return false;
            }
            XYZ along = LocationUtils.GetVectorOfElementLocationCurve(Info._wall1);
            double distance = Math.Abs((GetJoinPoint() - other.GetJoinPoint()).DotProduct(along));
            return distance < (CoreWidth + other.CoreWidth) / 2;
        }

        private XYZ GetJoinPoint()
        {
            return CoreCurve.GetEndPoint(Info._wall0End);
        }
    }
}
