using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Symbols
{
    /// <summary>
    /// A member type with its section sizes: B its width, H its height.
    /// </summary>
    public class FamilySymbolAndDimensionData
    {
        public FamilySymbolAndDimensionData(FamilySymbol symbol)
        {
            Symbol = symbol;
            double b = 0, h = 0;
            BeamUtils.GetWidthAndHeight(symbol, ref b, ref h);
            B = b;
            H = h;
        }

        public FamilySymbol Symbol { get; }
        public double B { get; }
        public double H { get; }
    }

    public interface IFamilySymbolAndDimensionDataProvider
    {
        FamilySymbolAndDimensionData GetCustomItemSymbol(CustomJoinItemWithType item, Document doc, double currentLayerWidth, double connectingLayerWidth);
    }

    /// <summary>
    /// Gives the type of a custom join's group: a type that follows the layer takes the current
    /// layer's width, or the connecting layer's for a group whose depth comes from the joining.
    /// </summary>
    public class FamilySymbolAndDimensionDataProvider : IFamilySymbolAndDimensionDataProvider
    {
        public FamilySymbolAndDimensionData GetCustomItemSymbol(CustomJoinItemWithType item, Document doc, double currentLayerWidth, double connectingLayerWidth)
        {
            double layerWidth = item.JoinItemDefinition.RotatedPosition == JoinItemRotatedPositionType.AutomaticDepthByJoining
                ? connectingLayerWidth
                : currentLayerWidth;
            return new FamilySymbolAndDimensionData(item.TypeDefinition.GetSymbol(doc, layerWidth));
        }
    }
}
