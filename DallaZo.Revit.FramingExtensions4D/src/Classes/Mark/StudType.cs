namespace DallaZo.Revit.FramingExtensions4D.Classes.Mark
{
    /// <summary>
    /// The role of a framing member in a frame.
    /// </summary>
    public enum StudType
    {
        INVALID,
        HeaderStud,
        TopSupportHeaderStud,
        KingStud,
        SillStud,
        TrimmerStud,
        TopTrimmerStud,
        BottomCripleStud,
        TopCrippleStud,
        BottomTrimmerStud,
        TopStud,
        BottomStud,
        NoggingStud,
        VerticalStud,
        SingleStud
    }
}
