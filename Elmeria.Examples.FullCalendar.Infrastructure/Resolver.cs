/*
 * Resolves an instance of T from a Unity container configured from the application's "unity"
 * configuration section.
 */
using System.Configuration;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace Elmeria.Examples.FullCalendar.Infrastructure
{
    public static class Resolver
    {
        public static T Resolve<T>() where T : class
        {
            // A fresh container is built on every call, so container-held instances are not shared
            // between calls.
            IUnityContainer container = new UnityContainer();
            var section = (UnityConfigurationSection)ConfigurationManager.GetSection("unity");
            // Without a "unity" section, null is returned and nothing is resolved.
            if (section == null) return null;
            section.Containers.Default.Configure(container);
            return container.Resolve<T>();
        }
    }
}
