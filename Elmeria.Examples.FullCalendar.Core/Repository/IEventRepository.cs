/*
 * Declares storage operations for Event: fetch by id, save, delete, and list one user's events
 * between two dates.
 */
using System;
using System.Collections.Generic;

namespace Elmeria.Examples.FullCalendar.Core.Repository {
    public interface IEventRepository {
        void Delete(Event evt);
        Event GetEventById(int eventId);
        IList<Event> ListEventsForUser(string userName, DateTime fromDate, DateTime toDate);
        void Save(Event instance);
    }
}
