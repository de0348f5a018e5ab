// Stand-in for Microsoft.Practices.Unity, which no registry serves here: only the members that the
// project calls, handing the container's work on to the Unity 5 package.
using System;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer
    {
        T Resolve<T>();
        void RegisterType(Type from, Type to, LifetimeManager lifetime);
    }

    public class UnityContainer : IUnityContainer
    {
        private readonly global::Unity.IUnityContainer _container = new global::Unity.UnityContainer();

        public T Resolve<T>()
        {
            return (T)_container.Resolve(typeof(T), null);
        }

        public void RegisterType(Type from, Type to, LifetimeManager lifetime)
        {
            _container.RegisterType(from, to, null, lifetime == null ? null : new LifetimeAdapter(lifetime));
        }
    }

    public abstract class LifetimeManager
    {
        public abstract object GetValue();
        public abstract void SetValue(object newValue);
        public abstract void RemoveValue();
    }

    /// <summary>
    /// Lets Unity 5 keep instances through a <see cref="LifetimeManager"/>; null there means no value.
    /// </summary>
    internal class LifetimeAdapter : global::Unity.Lifetime.LifetimeManager, ITypeLifetimeManager
    {
        private readonly LifetimeManager _manager;

        public LifetimeAdapter(LifetimeManager manager)
        {
            _manager = manager;
        }

        public override object GetValue(ILifetimeContainer container = null)
        {
            return _manager.GetValue() ?? NoValue;
        }

        public override void SetValue(object newValue, ILifetimeContainer container = null)
        {
            _manager.SetValue(newValue);
        }

        public override void RemoveValue(ILifetimeContainer container = null)
        {
            _manager.RemoveValue();
        }

        protected override global::Unity.Lifetime.LifetimeManager OnCreateLifetimeManager()
        {
            return new LifetimeAdapter((LifetimeManager)Activator.CreateInstance(_manager.GetType()));
        }
    }
}
