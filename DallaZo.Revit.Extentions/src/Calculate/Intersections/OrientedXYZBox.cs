using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.Calculate.Intersections
{
    /// <summary>
    /// A box turned along an element: its axes are the facing, the cross vector and the length
    /// axis, and along each axis it spans the extent of the four points it is made from.
    /// </summary>
    public class OrientedXYZBox
    {
        public OrientedXYZBox(XYZ s1, XYZ s2, XYZ e1, XYZ e2, XYZ facing, XYZ cross, bool isNotVerticalElement)
        {
            // A vertical element stands plumb, so its length runs along Z.
            XYZ length = isNotVerticalElement ? facing.CrossProduct(cross).Normalize() : XYZ.BasisZ;
            Axes = new[] { facing.Normalize(), cross.Normalize(), length };
            Min = new double[3];
            Max = new double[3];
            for (int i = 0; i < 3; i++)
            {
                var along = new[] { s1.DotProduct(Axes[i]), s2.DotProduct(Axes[i]), e1.DotProduct(Axes[i]), e2.DotProduct(Axes[i]) };
                Min[i] = Math.Min(Math.Min(along[0], along[1]), Math.Min(along[2], along[3]));
                Max[i] = Math.Max(Math.Max(along[0], along[1]), Math.Max(along[2], along[3]));
            }
        }

        public XYZ[] Axes { get; }
        public double[] Min { get; }
        public double[] Max { get; }

        /// <summary>
        /// Draws the twelve edges of the box as a generic model shape.
        /// </summary>
        public void DrawBox(Document doc)
        {
            var corners = new XYZ[8];
            for (int n = 0; n < 8; n++)
            {
                corners[n] = XYZ.Zero;
                for (int i = 0; i < 3; i++)
                {
                    corners[n] += Axes[i] * ((n & (1 << i)) == 0 ? Min[i] : Max[i]);
                }
            }
            var edges = new List<GeometryObject>();
            for (int n = 0; n < 8; n++)
            {
                for (int i = 0; i < 3; i++)
                {
                    if ((n & (1 << i)) == 0)
                    {
                        edges.Add(Line.CreateBound(corners[n], corners[n | (1 << i)]));
                    }
                }
            }
            DirectShape.CreateElement(doc, new ElementId(BuiltInCategory.OST_GenericModel)).SetShape(edges);
        }
    }
}
