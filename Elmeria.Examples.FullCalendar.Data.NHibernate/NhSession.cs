/*
 * Opens an NHibernate session on first access and keeps it for this instance, building the session
 * factory when first needed and sharing it across instances.
 */
namespace Elmeria.Examples.FullCalendar.Data.NHibernate {
    using System.Linq;
    using global::NHibernate;
    using global::NHibernate.Cfg;
    using Infrastructure;

    /// <summary>
    /// Mapping from NHibernate to Session
    /// </summary>
    public class NhSession : IMapper {
        /// <summary>
        /// Static, so every instance opens its session from the same factory.
        /// </summary>
        private static ISessionFactory _factory;
        private ISession _session;

        public object CurrentSession {
            get {
                if (_session != null) return _session;
                if (_factory == null) {
                    CreateSessionFactory();
                }
                _session = _factory.OpenSession();
                return _session;
            }
        }

        private void CreateSessionFactory() {
            var c = new Configuration();
            c.Configure();
            // Adds the mappings embedded in the assembly that contains this class.
            c.AddAssembly(GetType().Assembly);
            _factory = c.BuildSessionFactory();
        }
    }
}
