/*
 * Finds, saves and deletes User entities through the session taken from the mapper, looking users
 * up by user name, email or hash with positional HQL parameters.
 */
namespace Elmeria.Examples.FullCalendar.Data.NHibernate.Repository {
    using System.Linq;
    using Core;
    using Core.Repository;
    using Infrastructure;
    using global::NHibernate;

    public class UserRepository : IUserRepository {
        private ISession Session { get; set; }

        public UserRepository(IMapper mapper) {
            // The as cast leaves Session null when CurrentSession is not an ISession.
            Session = mapper.CurrentSession as ISession;
        }

        public void Delete(User user) {
            // No Flush follows, unlike EventRepository.Delete, so the delete reaches the database
            // when the session next flushes.
            Session.Delete(user);
        }

        public void DeleteUserByUserName(string userName) {
            User u = GetUserByUserName(userName);
            // An unknown user name does nothing.
            if (u == null) return;
            Delete(u);
        }

        public User GetUserByEmail(string email) {
            var sql = "from User u where u.Email=?";
            var q = Session.CreateQuery(sql);
            q.SetParameter(0, email);
            // UniqueResult returns null when no row matches and throws when several do.
            return q.UniqueResult<User>();
        }

        public User GetUserByLiveIdHash(string liveIdHash) {
            var sql = "from User u where u.LiveIdHash=?";
            var q = Session.CreateQuery(sql);
            q.SetParameter(0, liveIdHash);
            return q.UniqueResult<User>();
        }

        public User GetUserByUserName(string userName) {
            var sql = "from User u where u.UserName=?";
            var q = Session.CreateQuery(sql);
            q.SetParameter(0, userName);
            return q.UniqueResult<User>();
        }

        public void Save(User user) {
            Session.SaveOrUpdate(user);
        }
    }
}
