namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// Which categories the category choice offers: those present in the model, and whether the
    /// user may go back to selecting in the model instead.
    /// </summary>
    public class AvailableCategoriesInModel
    {
        public bool IsSelectCategoryVisible { get; set; }
        public bool IsArchColumn { get; set; }
        public bool IsFloor { get; set; }
        public bool IsStrColumn { get; set; }
        public bool IsStrFoundation { get; set; }
        public bool IsStrFraming { get; set; }
        public bool IsGenericModel { get; set; }
        public bool IsParts { get; set; }
        public bool IsWall { get; set; }
        public bool IsRoof { get; set; }
        public bool IsDuct { get; set; }
        public bool IsPipe { get; set; }
        public bool IsConduit { get; set; }
        public bool IsCableTray { get; set; }
    }
}
