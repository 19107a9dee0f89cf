using System;
using System.Reflection;

namespace DallaZo.Revit.WPFStyles.EventsHandlers.WeakAction
{
    /// <summary>
    /// An action without a parameter that does not keep the object it calls alive; once that object
    /// is collected, Execute does nothing.
    /// </summary>
    public class WeakAction
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;

        public WeakAction(Action action)
        {
            _target = action.Target == null ? null : new WeakReference(action.Target);
            _method = action.Method;
        }

        public void Execute()
        {
            object target = _target?.Target;
            if (_target == null || target != null)
            {
                _method.Invoke(target, null);
            }
        }
    }
}
