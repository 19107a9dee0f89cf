using Autodesk.Revit.UI;
using System;

namespace DallaZo.Common.Excecutors.AppDomainBasedStatic
{
    /// <summary>
    /// Hands the tools of the session the way to have work run in Revit's API context while a
    /// modeless window is open: it is kept in the app domain under a key, so code of every add-in
    /// loaded there finds it.
    /// </summary>
    public static class TaskExecutor
    {
        /// <summary>
        /// Keeps the executor, which queues a task to run with the application, under the key.
        /// </summary>
        public static void SetModellesTaskExecutor(Action<Action<UIApplication>> enqueueTask, string domainKey)
        {
            AppDomain.CurrentDomain.SetData(domainKey, enqueueTask);
        }
    }
}
