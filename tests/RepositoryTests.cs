/*
 * Integration tests of the user and event repositories and of the per-thread mapper; each test
 * makes its own uniquely named users. Objects are saved through the test thread's session, and
 * Flush pushes them to the database. Checks that must see the database rather than that session
 * run on a fresh thread through OnNewThread.
 */
using System;
using System.Linq;
using System.Threading;
using Elmeria.Examples.FullCalendar.Core;
using Elmeria.Examples.FullCalendar.Core.Repository;
using Elmeria.Examples.FullCalendar.Data.NHibernate;
using Elmeria.Examples.FullCalendar.Infrastructure;
using NHibernate;
using Xunit;

namespace Elmeria.Examples.FullCalendar.Tests
{
    /// <summary>
    /// Runs through Resolver and example/App.config against PostgreSQL on localhost; one thread is one session.
    /// </summary>
    public class RepositoryTests
    {
        /// <summary>
        /// Fixed base date; every event time in the tests is an offset from its midnight.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 3, 5);

        private static IUserRepository Users => Resolver.Resolve<IUserRepository>();
        private static IEventRepository Events => Resolver.Resolve<IEventRepository>();

        private static void Flush() => ((ISession)Resolver.Resolve<IMapper>().CurrentSession).Flush();

        /// <summary>
        /// Runs job on a fresh thread and waits for it. That thread resolves its own mapper and
        /// session, and Join makes the captured result visible here.
        /// </summary>
        private static T OnNewThread<T>(Func<T> job)
        {
            var result = default(T);
            var thread = new Thread(() => result = job());
            thread.Start();
            thread.Join();
            return result;
        }

        private static User NewUser()
        {
            // Format N gives 32 hex digits without hyphens, so each user name, e-mail and hash is
            // new and cannot clash with rows left by earlier runs.
            var id = Guid.NewGuid().ToString("N");
            var user = new User { UserName = "u" + id, Email = id + "@example.org", LiveIdHash = "h" + id };
            Users.Save(user);
            return user;
        }

        private static Event NewEvent(User user, DateTime from, DateTime to)
        {
            var evt = new Event { User = user, Title = Guid.NewGuid().ToString("N"), FromDate = from, ToDate = to };
            Events.Save(evt);
            return evt;
        }

        [Fact]
        public void UsersAreFoundByUserNameEmailAndLiveIdHash()
        {
            var user = NewUser();
            Flush();
            Assert.Equal(user.Id, OnNewThread(() => Users.GetUserByUserName(user.UserName).Id));
            Assert.Equal(user.Id, OnNewThread(() => Users.GetUserByEmail(user.Email).Id));
            Assert.Equal(user.Id, OnNewThread(() => Users.GetUserByLiveIdHash(user.LiveIdHash).Id));
            // Prefixing "missing" gives values that no row has, so each lookup must return null
            // rather than throw.
            Assert.Null(Users.GetUserByUserName("missing" + user.UserName));
            Assert.Null(Users.GetUserByEmail("missing" + user.Email));
            Assert.Null(Users.GetUserByLiveIdHash("missing" + user.LiveIdHash));
        }

        [Fact]
        public void DeletingAUserByUserNameTakesEffectOnFlush()
        {
            var user = NewUser();
            NewEvent(user, Day, Day.AddHours(1));
            Flush();
            Users.DeleteUserByUserName(user.UserName);
            // Deleting a name that no row has must pass without an exception.
            Users.DeleteUserByUserName("missing" + user.UserName);
            // Before the flush, the deletion is only queued in this thread's session, so another
            // session still finds the user.
            Assert.NotNull(OnNewThread(() => Users.GetUserByUserName(user.UserName)));
            Flush();
            Assert.Null(OnNewThread(() => Users.GetUserByUserName(user.UserName)));
        }

        [Fact]
        public void SavedEventComesBackWithItsUser()
        {
            var user = NewUser();
            var evt = NewEvent(user, Day, Day.AddHours(1));
            Flush();
            var loaded = OnNewThread(() =>
            {
                var found = Events.GetEventById(evt.Id);
                // Values are copied out while still on the new thread, whose session loaded the
                // entity. Single also checks that the user's Events hold exactly this one event.
                return Tuple.Create(found.Title, found.User.UserName, found.User.Events.Single().Id);
            });
            Assert.Equal(Tuple.Create(evt.Title, user.UserName, evt.Id), loaded);
        }

        [Fact]
        public void ListingGivesTheUsersEventsWhollyInsideTheDays()
        {
            var user = NewUser();
            var early = NewEvent(user, Day.AddHours(7), Day.AddHours(8));
            var late = NewEvent(user, Day.AddDays(1).AddHours(22), Day.AddDays(1).AddHours(23));
            NewEvent(user, Day.AddHours(-1), Day.AddHours(1));
            NewEvent(user, Day.AddDays(1).AddHours(23), Day.AddDays(2).AddHours(1));
            NewEvent(NewUser(), Day.AddHours(9), Day.AddHours(10));
            Flush();
            // The range 09:00 to 09:00 the next day counts as both whole days. Early (07–08) and
            // late (22–23 the next day) are listed. The events crossing either midnight and the
            // other user's event are not.
            var listed = Events.ListEventsForUser(user.UserName, Day.AddHours(9), Day.AddDays(1).AddHours(9));
            Assert.Equal(new[] { early.Id, late.Id }, listed.Select(e => e.Id).OrderBy(id => id));
        }

        [Fact]
        public void DeletingAnEventReachesTheDatabaseAtOnce()
        {
            var evt = NewEvent(NewUser(), Day, Day.AddHours(1));
            Flush();
            Assert.NotNull(OnNewThread(() => Events.GetEventById(evt.Id)));
            // No flush follows, yet another thread already misses the event, so Delete writes at
            // once, unlike DeleteUserByUserName.
            Events.Delete(evt);
            Assert.Null(OnNewThread(() => Events.GetEventById(evt.Id)));
        }

        [Fact]
        public void MapperIsOnePerThread()
        {
            var mapper = Resolver.Resolve<IMapper>();
            Assert.IsType<NhSession>(mapper);
            Assert.Same(mapper, Resolver.Resolve<IMapper>());
            Assert.Same(mapper.CurrentSession, Resolver.Resolve<IMapper>().CurrentSession);
            // Resolving on another thread must give a different mapper and session.
            var other = OnNewThread(Resolver.Resolve<IMapper>);
            Assert.NotSame(mapper, other);
            Assert.NotSame(mapper.CurrentSession, other.CurrentSession);
        }
    }
}
