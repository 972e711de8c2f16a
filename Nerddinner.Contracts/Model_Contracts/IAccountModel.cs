using MVC4WPF;
using Nerddinner.CommonDataModel;

namespace Nerddinner.Contracts.Model_Contracts
{
    /// <summary>
    /// The account model: registration, editing, deletion, log-in and password reset of users.
    /// </summary>
    public interface IAccountModel : IModel
    {
        /// <summary>
        /// Stores a new user; throws when the user name is taken.
        /// </summary>
        User CreateUser(User user);
        void EditUser(User user);

        /// <summary>
        /// Deletes the user with the dinners they host and every RSVP to or by them.
        /// </summary>
        void DeleteUser(User user);

        /// <summary>
        /// The user with this name and hashed password, or null.
        /// </summary>
        User Login(string userName, string password);

        /// <summary>
        /// Resets the user's password to the hash of their email.
        /// </summary>
        void ForgotPassword(string userName);
    }
}
