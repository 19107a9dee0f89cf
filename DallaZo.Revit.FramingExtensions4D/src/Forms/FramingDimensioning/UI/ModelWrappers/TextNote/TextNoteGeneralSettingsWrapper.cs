using DallaZo.WorkshopDrawings.TextNote;

namespace DallaZo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers.TextNote
{
    /// <summary>
    /// Wraps the general text-note settings for a view, which shows them in full or in short.
    /// </summary>
    public class TextNoteGeneralSettingsWrapper
    {
        public TextNoteGeneralSettingsWrapper(TextNoteGeneralSettings model, bool displayFullTextNoteSetting)
        {
        }
    }
}
