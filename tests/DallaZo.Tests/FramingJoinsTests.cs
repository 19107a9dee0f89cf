using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using DallaZo.ElementExtentions.StorageClasses.CNC;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.CustomJoins;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Model;
using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Utilities.SerializationUtils;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DallaZo.Tests
{
    public class CustomJoinAnalyzerTests
    {
        private readonly WallModel _m = new WallModel();

        public CustomJoinAnalyzerTests()
        {
            var stud = new FamilySymbol(_m.Doc) { Name = "S", Family = new Family(_m.Doc) { Name = "Stud" } };
            stud.AddParameter("b", 0.1);
            stud.AddParameter("h", 0.2);
        }

        private static CustomJoinItemWithType Group(JoinItemPossition position = JoinItemPossition.Standart, int count = 1,
            double spacing = 0, bool rotate90 = false, JoinItemAllignType allign = JoinItemAllignType.None,
            JoinItemRotatedPositionType across = JoinItemRotatedPositionType.External) =>
            new CustomJoinItemWithType
            {
                JoinItemDefinition = new JoinItemDefinition { Position = position, Count = count, Spacing = spacing, Rotate90 = rotate90, AllignType = allign, RotatedPosition = across },
                TypeDefinition = new TypeDefinition { TypeFamilyName = "Stud", TypeName = "S", Depth = 0.2 },
            };

        private static CustomConnectionBase Join(params CustomJoinItemWithType[] groups) =>
            new CustomConnectionBase { Definition = { Items = groups.ToList() } };

        private CustomJoinAnalyzer Analyzer(CustomConnectionBase join, Wall wall) =>
            new CustomJoinAnalyzer(join, new WallFramingManager(new FramingHost(wall)));

        private static (double X, double Y)[] Offsets(System.Collections.Generic.IEnumerable<CustomJoinItemAnalyzed> items) =>
            items.Select(i => (Math.Round(i.TranslationFromZeroXAxis.X, 9), Math.Round(i.TranslationFromXAxisToYAxis.Y, 9))).ToArray();

        [Fact]
        public void TJoinMembersArePlacedAlongTheWallAndAcrossTheLayer()
        {
            Wall wall = _m.Wall(0, 0, 20, 0);
            var join = Join(
                Group(count: 2, spacing: 0.05),
                Group(JoinItemPossition.InternalSide2, across: JoinItemRotatedPositionType.Internal),
                Group(JoinItemPossition.Center, count: 2, rotate90: true),
                Group(rotate90: true, allign: JoinItemAllignType.JoinWithPrevious));
            var analyzer = Analyzer(join, wall);

            var items = analyzer.AnalyzeT(new XYZ(10, 0, 0), XYZ.BasisX, XYZ.BasisY, XYZ.BasisY, 0.5);

            // The rotated group joined with the previous one shares its place along the wall and
            // is stacked across the layer after it.
            Assert.Equal(new[] { (0.1, 0.15), (0.2, 0.15), (0.45, -0.15), (0.25, 0.2), (0.25, 0.1), (0.25, 0.0) }, Offsets(items));
            Assert.Equal(new[] { 1, 2, 1, 1, 2, 1 }, items.Select(i => i.IndexInGroup));
            Assert.Equal(new[] { true, true, false, true, true, true }, items.Select(i => i.IsExternalInternal));
            Assert.Equal(0.2, items[0].Symbol.H);
            Assert.Equal(0.05, analyzer.GetFirstItemSpacing());

            var data = analyzer.AnalyzeZZ(new XYZ(10, 0, 0), XYZ.BasisX);
            Assert.Equal((10.05, 10.1, 10.15), (Math.Round(data[0].StartPoint.X, 9), data[0].MidPoint.X, Math.Round(data[0].EndPoint.X, 9)));
        }

        [Fact]
        public void WallEndsAlignWithTheConnectingCoreOrFallBackToTheWallsOwnSide()
        {
            Wall wall = _m.Wall(0, 0, 20, 0);
            _m.Wall(20, 0, 20, 10);
            var join = Join(
                Group(allign: JoinItemAllignType.JoinWithCoreOutside, across: JoinItemRotatedPositionType.Automatic),
                Group(allign: JoinItemAllignType.JoinCoreInside, across: JoinItemRotatedPositionType.Automatic));

            // At the end joined to a wall: outside the near core face, then inside the far one;
            // across towards the connecting wall.
            var atJoin = Analyzer(join, wall).AnalyzeEnd(new XYZ(19.5, 0, 0), XYZ.BasisX, XYZ.BasisY, 1);
            Assert.Equal(new[] { (0.2, 0.15), (0.7, 0.15) }, Offsets(atJoin));

            // At the free end there is no core to align with, and the wall's own y axis is taken.
            var atFreeEnd = Analyzer(join, wall).AnalyzeEnd(new XYZ(0, 0, 0), XYZ.BasisX, XYZ.BasisY.Negate(), 0);
            Assert.Equal(new[] { (0.05, -0.15), (0.15, -0.15) }, Offsets(atFreeEnd));
        }

        [Fact]
        public void EmptyGroupsPlaceNothingAndLaterGroupsAttachToTheNext()
        {
            Wall wall = _m.Wall(0, 0, 20, 0);
            Assert.Empty(Analyzer(Join(), wall).AnalyzeT(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisY, 0.5));
            Assert.Equal(new[] { 0.05, 0.15 }, Offsets(Analyzer(Join(Group(), Group(count: 0), Group()), wall)
                .AnalyzeT(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisY, 0.5)).Select(o => o.X));

            // Two groups in a row attached to the next one: the second ends where the third starts.
            var attached = Analyzer(Join(Group(allign: JoinItemAllignType.AttachToNext), Group(allign: JoinItemAllignType.AttachToNext), Group()), wall)
                .AnalyzeT(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisY, 0.5);
            Assert.Equal(3, attached.Count);
            Assert.Equal(0.1, attached[2].TranslationFromZeroXAxis.X - attached[1].TranslationFromZeroXAxis.X, 9);
        }
    }
}
