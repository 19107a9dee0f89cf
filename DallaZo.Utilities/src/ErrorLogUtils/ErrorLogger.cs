using System;
using System.Diagnostics;

namespace DallaZo.Utilities.ErrorLogUtils
{
    /// <summary>
    /// Logs errors that the tools catch and go on from, so that they can be found afterwards.
    /// </summary>
    public static class ErrorLogger
    {
        public static void LogError(Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }
    }
}
