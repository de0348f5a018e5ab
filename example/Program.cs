/*
 * Takes a user name, a title and two invariant-culture date-times, finds or creates that user,
 * saves a new event for them, then prints the user's events listed over the event's span. The
 * repositories and the session all come from Resolver, so they share this thread's one mapper.
 */
using System;
using System.Globalization;
using Elmeria.Examples.FullCalendar.Core;
using Elmeria.Examples.FullCalendar.Core.Repository;
using Elmeria.Examples.FullCalendar.Infrastructure;
using NHibernate;

namespace Elmeria.Examples.FullCalendar.Example
{
    /// <summary>
    /// Saves an event for a user, then lists that user's events over the event's days.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A wrong argument count exits with 2; a normal run returns 0.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: Example.exe USER TITLE FROM TO");
                return 2;
            }
            var users = Resolver.Resolve<IUserRepository>();
            var events = Resolver.Resolve<IEventRepository>();
            var user = users.GetUserByUserName(args[0]);
            if (user == null)
            {
                user = new User { UserName = args[0] };
                users.Save(user);
            }
            var evt = new Event
            {
                User = user,
                Title = args[1],
                FromDate = DateTime.Parse(args[2], CultureInfo.InvariantCulture),
                ToDate = DateTime.Parse(args[3], CultureInfo.InvariantCulture)
            };
            // Flushing writes the pending user and event inserts to the database before the
            // listing query runs.
            events.Save(evt);
            ((ISession)Resolver.Resolve<IMapper>().CurrentSession).Flush();
            foreach (var e in events.ListEventsForUser(user.UserName, evt.FromDate, evt.ToDate))
            {
                Console.WriteLine("{0:s} - {1:s} {2}", e.FromDate, e.ToDate, e.Title);
            }
            return 0;
        }
    }
}
