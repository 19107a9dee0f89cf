// Stand-in for the Revit API (ExternalEvent, IExternalEventHandler, ExternalEventRequest): how a
// modeless window has Revit run work in the API context once Revit is idle. No Revit runs here to
// be idle, so a raised event stays pending and its handler does not run.
namespace Autodesk.Revit.UI
{
    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public enum ExternalEventRequest
    {
        Accepted,
        Pending
    }

    public class ExternalEvent
    {
        private bool _pending;

        private ExternalEvent()
        {
        }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent();

        public ExternalEventRequest Raise()
        {
            if (_pending)
            {
                return ExternalEventRequest.Pending;
            }
            _pending = true;
            return ExternalEventRequest.Accepted;
        }
    }
}
