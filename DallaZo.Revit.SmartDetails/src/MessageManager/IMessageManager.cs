/*
 * Contract for a progress message: it sets the title, format, configuration name and element
 * total, advances or resets counters, and shows or hides the message.
 */
namespace DallaZo.Revit.SmartDetails.MessageManager
{
    public interface IMessageManager
    {
        void IncreaseCurrentElement();

        void IncreaseCurrentGroup();

        void SetConfiguration(string configuration);

        void SetTotalElements(int totalElements);

        void ResetCurrentElement();

        void ShowMessage();

        void HideMessage();

        void SetMessageFormat(string messageFormat);

        void SetTitle(string title);
    }
}
