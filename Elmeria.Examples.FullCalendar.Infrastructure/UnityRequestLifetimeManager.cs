/*
 * Keeps a Unity-managed instance in the call context, keyed by T's assembly-qualified name, so
 * Unity's get, set and remove calls share one slot.
 */
using Microsoft.Practices.Unity;
using System.Runtime.Remoting.Messaging;

namespace Elmeria.Examples.FullCalendar.Infrastructure
{
    public class UnityRequestLifetimeManager<T> : LifetimeManager
    {
        public string Key
        {
            get
            {
                // Every manager with the same T uses this same key, and so the same slot.
                return typeof(T).AssemblyQualifiedName;
            }
        }

        public override object GetValue()
        {
            return CallContext.GetData(Key);
        }

        public override void SetValue(object newValue)
        {
            CallContext.SetData(Key, newValue);
        }

        public override void RemoveValue()
        {
            // Storing null makes GetValue return null, which Unity treats as no existing instance.
            CallContext.SetData(Key, null);
        }
    }
}
