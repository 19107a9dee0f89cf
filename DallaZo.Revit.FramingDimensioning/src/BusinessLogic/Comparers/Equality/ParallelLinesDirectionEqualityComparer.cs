/*
 * Groups Revit lines by whether their directions are parallel, passing each line's Direction
 * vector to one parallel-vector comparer for both equality and hashing.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
   public class ParallelLinesDirectionEqualityComparer : IEqualityComparer<Line>
   {
      private IEqualityComparer<XYZ> _parallelVectorEqualityComparer;

      public ParallelLinesDirectionEqualityComparer()
      {
         Initialize();
      }

      public void Initialize()
      {
         _parallelVectorEqualityComparer = new ParallelVectorEqualityComparer();
      }

      public bool Equals(Line line1, Line line2)
      {
         // Only direction is compared, so lines at different positions or lengths can count as
         // equal.
         return _parallelVectorEqualityComparer.Equals(line1.Direction, line2.Direction);
      }

      public int GetHashCode(Line line)
      {
         // Hashing goes through the same comparer as Equals, so lines it deems equal can hash
         // alike in sets and dictionaries.
         return _parallelVectorEqualityComparer.GetHashCode(line.Direction);
      }
   }
}
