namespace Elmeria.Examples.FullCalendar.Core.Repository {
    public interface IUserRepository {
        void Delete(User user);
        void DeleteUserByUserName(string userName);
        User GetUserByEmail(string email);
        /// <summary>
        /// The parameter is named providerHash but is matched against User.LiveIdHash.
        /// </summary>
        User GetUserByLiveIdHash(string providerHash);
        User GetUserByUserName(string userName);
        void Save(User user);
    }
}
