using System;
using System.Reflection;

namespace DallaZo.Revit.WPFStyles.EventsHandlers
{
    public static class EventHandlerUtils
    {
        /// <summary>
        /// A handler of the same kind that calls the handler without keeping its object alive; when
        /// that object has been collected, the next event unregisters the weak handler instead.
        /// </summary>
        public static T MakeWeakSpecial<T>(T handler, Action<T> unregister) where T : class
        {
            var weak = new WeakHandler<T>((Delegate)(object)handler, unregister);
            weak.Handler = (T)(object)Delegate.CreateDelegate(typeof(T), weak, typeof(WeakHandler<T>).GetMethod(nameof(WeakHandler<T>.Invoke)));
            return weak.Handler;
        }

        private class WeakHandler<T> where T : class
        {
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Action<T> _unregister;

            public WeakHandler(Delegate handler, Action<T> unregister)
            {
                _target = new WeakReference(handler.Target);
                _method = handler.Method;
                _unregister = unregister;
            }

            public T Handler { get; set; }

            public void Invoke(object sender, EventArgs e)
            {
                object target = _target.Target;
                if (target == null)
                {
                    _unregister(Handler);
                    return;
                }
                _method.Invoke(target, new[] { sender, e });
            }
        }
    }
}
