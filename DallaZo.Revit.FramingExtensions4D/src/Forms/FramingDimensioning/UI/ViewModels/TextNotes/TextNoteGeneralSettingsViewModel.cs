/*
 * Gives the UI a view model for general text note settings by passing the model and display flag
 * to the wrapper base, adding nothing else.
 */
using DallaZo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers.TextNote;
using DallaZo.WorkshopDrawings.TextNote;

namespace DallaZo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TextNotes
{
    public class TextNoteGeneralSettingsViewModel : TextNoteGeneralSettingsWrapper
    {
        /// <summary>
        /// Both arguments go to the base constructor unchanged.
        /// </summary>
        public TextNoteGeneralSettingsViewModel(TextNoteGeneralSettings model, bool displayFullTextNoteSetting) :
            base(model, displayFullTextNoteSetting)
        {

        }
    }
}
