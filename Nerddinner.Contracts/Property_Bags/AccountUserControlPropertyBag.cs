/*
 * Holds the account panel's bindable state in plain backing fields behind notifying properties.
 * Each setter calls OnPropertyChanging with the property name, stores the value, then calls
 * OnPropertyChanged, so listeners are told before and after the change. There is no equality
 * check, so assigning the same value still raises both notifications.
 */
using MVC4WPF;
using Nerddinner.CommonDataModel;

namespace Nerddinner.Contracts.Property_Bags
{
    /// <summary>
    /// The account panel's state: the logged-in user and what the user types to register or log in.
    /// </summary>
    public class AccountUserControlPropertyBag : PropertyBagBase
    {
        /// <summary>
        /// Null until a user is assigned.
        /// </summary>
        private User _user;
        /// <summary>
        /// Registration input: name, email, password and its confirmation.
        /// </summary>
        private string _newUserName;
        private string _newUserEmail;
        private string _newUserPassword;
        private string _newUserConfirmPassword;
        private string _loginName;
        private string _loginPassword;

        /// <summary>
        /// The names passed to the notifications are literal strings and must match the property
        /// names exactly, or bindings on that property will not refresh.
        /// </summary>
        public User User { get { return _user; } set { OnPropertyChanging("User"); _user = value; OnPropertyChanged("User"); } }
        public string NewUserName { get { return _newUserName; } set { OnPropertyChanging("NewUserName"); _newUserName = value; OnPropertyChanged("NewUserName"); } }
        public string NewUserEmail { get { return _newUserEmail; } set { OnPropertyChanging("NewUserEmail"); _newUserEmail = value; OnPropertyChanged("NewUserEmail"); } }
        public string NewUserPassword { get { return _newUserPassword; } set { OnPropertyChanging("NewUserPassword"); _newUserPassword = value; OnPropertyChanged("NewUserPassword"); } }
        public string NewUserConfirmPassword { get { return _newUserConfirmPassword; } set { OnPropertyChanging("NewUserConfirmPassword"); _newUserConfirmPassword = value; OnPropertyChanged("NewUserConfirmPassword"); } }
        public string LoginName { get { return _loginName; } set { OnPropertyChanging("LoginName"); _loginName = value; OnPropertyChanged("LoginName"); } }
        public string LoginPassword { get { return _loginPassword; } set { OnPropertyChanging("LoginPassword"); _loginPassword = value; OnPropertyChanged("LoginPassword"); } }
    }
}
