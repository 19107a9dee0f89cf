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
        private FailureProcessingResult _result = FailureProcessingResult.Continue;

        public FailuresProcessingEventArgs(FailuresAccessor failuresAccessor)
        {
            _failuresAccessor = failuresAccessor;
        }

        public FailuresAccessor GetFailuresAccessor() => _failuresAccessor;
        public FailureProcessingResult GetProcessingResult() => _result;
        public void SetProcessingResult(FailureProcessingResult result) => _result = result;
    }
}
