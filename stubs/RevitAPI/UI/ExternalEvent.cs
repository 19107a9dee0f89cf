// Stand-in for the Revit API (ExternalEvent, IExternalEventHandler, ExternalEventRequest): how a
// modeless window has Revit run work in the API context once Revit is idle.
using System.Collections.Generic;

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
        Pending,
        Denied,
        TimedOut
    }

    public class ExternalEvent
    {
        private static readonly List<ExternalEvent> Raised = new List<ExternalEvent>();
        private readonly IExternalEventHandler _handler;

        private ExternalEvent(IExternalEventHandler handler)
        {
            _handler = handler;
        }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);

        public bool IsPending => Raised.Contains(this);

        public ExternalEventRequest Raise()
        {
            if (IsPending)
            {
                return ExternalEventRequest.Pending;
            }
            Raised.Add(this);
            return ExternalEventRequest.Accepted;
        }

        /// <summary>
        /// Stand-in only: Revit's part once it is idle, which a test or the example plays: the
        /// handlers of the raised events run.
        /// </summary>
        public static void ExecutePending(UIApplication app)
        {
            var raised = new List<ExternalEvent>(Raised);
            Raised.Clear();
            raised.ForEach(e => e._handler.Execute(app));
        }
    }
}
