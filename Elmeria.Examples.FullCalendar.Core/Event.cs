/*
 * Holds one calendar entry: an integer key, its owning User, a title, and a FromDate–ToDate span.
 */
using System;

namespace Elmeria.Examples.FullCalendar.Core {
    public class Event {
        public virtual int Id { get; set; }
        public virtual User User { get; set; }
        public virtual string Title { get; set; }
        public virtual DateTime FromDate { get; set; }
        public virtual DateTime ToDate { get; set; }
    }
}
