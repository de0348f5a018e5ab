/*
 * Declares storage operations for User: save, delete by object or user name, and look up by email,
 * hash or name.
 */
namespace Elmeria.Examples.FullCalendar.Core.Repository {
    public interface IUserRepository {
        void Delete(User user);
        void DeleteUserByUserName(string userName);
        User GetUserByEmail(string email);
        User GetUserByLiveIdHash(string liveIdHash);
        User GetUserByUserName(string userName);
        void Save(User user);
    }
}
