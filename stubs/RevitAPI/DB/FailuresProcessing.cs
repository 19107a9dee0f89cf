// Stand-in for the Revit API (Application.FailuresProcessing, Events.FailuresProcessingEventArgs):
// the event an add-in attaches to, to handle the failures of every commit. The stand-in's
// transactions hand failures to their own preprocessor only and do not raise this event.
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class FailuresProcessingEventArgs : EventArgs
    {
        private readonly FailuresAccessor _failuresAccessor;

        public FailuresProcessingEventArgs(FailuresAccessor failuresAccessor)
        {
            _failuresAccessor = failuresAccessor;
        }

        public FailuresAccessor GetFailuresAccessor() => _failuresAccessor;

        /// <summary>
        /// How Revit goes on with the failures after the handlers; the stand-in does not raise the
        /// event, so nothing goes on by it.
        /// </summary>
        public void SetProcessingResult(FailureProcessingResult result)
        {
        }
    }
}
