// Stand-in for the Revit API (Creation.Document.NewFamilyInstance at a point, with or without a
// host): an instance of the type, in the type's category, standing at the point.
namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>
        /// An instance of the type at the point, hosted by the host, its hand along the reference
        /// direction (so it faces across it, as Revit turns a level-based instance); as
        /// Revit, only in a transaction and of an active type.
        /// </summary>
        public DB.FamilyInstance NewFamilyInstance(DB.XYZ location, DB.FamilySymbol symbol, DB.XYZ referenceDirection, DB.Element host, DB.Structure.StructuralType structuralType)
        {
            if (!_document.IsModifiable)
            {
                throw new System.InvalidOperationException("The document is not in a transaction.");
            }
            if (!symbol.IsActive)
            {
                throw new System.ArgumentException("The symbol is not active.");
            }
            DB.XYZ facing = DB.XYZ.BasisZ.CrossProduct(referenceDirection);
            return new DB.FamilyInstance(_document)
            {
                Symbol = symbol,
                Category = symbol.Category,
                Location = new DB.LocationPoint(location),
                HandOrientation = referenceDirection.Normalize(),
                FacingOrientation = facing.IsZeroLength() ? DB.XYZ.BasisY : facing.Normalize(),
                Host = host,
            };
        }

        /// <summary>
        /// An instance of the type at the point, hosted by nothing.
        /// </summary>
        public DB.FamilyInstance NewFamilyInstance(DB.XYZ location, DB.FamilySymbol symbol, DB.Structure.StructuralType structuralType) =>
            NewFamilyInstance(location, symbol, DB.XYZ.BasisX, null, structuralType);
    }
}
