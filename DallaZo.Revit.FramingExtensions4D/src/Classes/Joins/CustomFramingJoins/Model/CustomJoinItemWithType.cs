using System;
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Symbols;
using DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// A group of members of a custom join and the type they are made of.
    /// </summary>
    public class CustomJoinItemWithType
    {
        public JoinItemDefinition JoinItemDefinition { get; set; } = new JoinItemDefinition();
        public TypeDefinition TypeDefinition { get; set; } = new TypeDefinition();
    }

    /// <summary>
    /// How many members a group has and where they go.
    /// </summary>
    public class JoinItemDefinition
    {
        public int Count { get; set; } = 1;
        public double Spacing { get; set; }
        public JoinItemPossition Position { get; set; }
        public bool Rotate90 { get; set; }
        public bool IsDiagonalBraceGroup { get; set; }
        public JoinItemAllignType AllignType { get; set; }
        public JoinItemRotatedPositionType RotatedPosition { get; set; }
    }

    /// <summary>
    /// The type of a group's members.
    /// </summary>
    public class TypeDefinition : CommonTypeInfoBase
    {
        /// <summary>
        /// Finds the type in the document by its unique id, else by its family and type names. A
        /// type without a depth of its own (Depth 0) follows the layer: it is the type of its
        /// family as deep as the layer is wide.
        /// </summary>
        public FamilySymbol GetSymbol(Document doc, double layerWidth)
        {
            if (Depth == 0)
            {
                return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                    .FirstOrDefault(s => s.FamilyName == TypeFamilyName && Math.Abs(new FamilySymbolAndDimensionData(s).H - layerWidth) < 1e-9);
            }
            return new BeamTypesCahce().Find(this, doc);
        }

        public CommonTypeInfoBase ToCommonTypeInfoBase()
        {
            return new CommonTypeInfoBase { TypeName = TypeName, TypeFamilyName = TypeFamilyName, TypeUID = TypeUID, Width = Width, Depth = Depth };
        }
    }
}
