/*
 * Holds one account: key, email, hash, lock flag and user name, plus an Events list mirroring each
 * Event's User reference.
 */
using System.Collections.Generic;

namespace Elmeria.Examples.FullCalendar.Core {
    public class User {
        public virtual int Id { get; set; }
        public virtual string Email { get; set; }
        public virtual string LiveIdHash { get; set; }
        public virtual bool Locked { get; set; }
        public virtual string UserName { get; set; }
        public virtual IList<Event> Events { get; set; }
    }
}
