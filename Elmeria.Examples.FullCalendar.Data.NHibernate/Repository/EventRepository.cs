namespace Elmeria.Examples.FullCalendar.Data.NHibernate.Repository {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core;
    using Core.Repository;
    using global::NHibernate;
    using Infrastructure;

    /// <summary>
    /// Session comes from the mapper as ISession; if the mapper's session is not an ISession, the
    /// "as" cast leaves it null and every call here fails.
    /// </summary>
    public class EventRepository : IEventRepository {
        private ISession Session { get; set; }

        public EventRepository(IMapper mapper) {
            Session = mapper.CurrentSession as ISession;
        }

        public void Delete(Event evt) {
            Session.Delete(evt);
            // Flush sends the delete to the database at once, while Save leaves its write pending
            // until the session flushes.
            Session.Flush();
        }

        public Event GetEventById(int eventId) {
            return Session.Get<Event>(eventId);
        }

        /// <summary>
        /// Lists events between the dates. NOTE: this does not include events that overlap. This might be a weird behavior of the FC jquery control
        /// </summary>
        /// <param name="userName">User's name</param>
        /// <param name="fromDate">Date from</param>
        /// <param name="toDate">Date to</param>
        /// <returns>A collection of <see cref="Event"/></returns>
        public IList<Event> ListEventsForUser(string userName, DateTime fromDate, DateTime toDate) {
            // Only events wholly inside the range match; an event starting before fromDate or
            // ending after toDate is left out.
            const string sql = "from Event e where e.User.UserName=? and e.FromDate>=? and e.ToDate<?";
            IQuery q = Session.CreateQuery(sql);
            q.SetParameter(0, userName);
            q.SetParameter(1, fromDate.Date);
            // Adding one day to the date of toDate makes the whole last day count, e.g. toDate 5
            // March 14:00 gives the bound ToDate < 6 March 00:00.
            q.SetParameter(2, toDate.Date.AddDays(1));
            return q.List<Event>();
        }

        public void Save(Event instance) {
            Session.SaveOrUpdate(instance);
        }
    }
}
