/*
 * Holds a user's name, email and password; each setter raises a changing notification before
 * storing the field and a changed notification after, even when the value is unchanged.
 */
using MVC4WPF;

namespace Nerddinner.CommonDataModel
{
    public partial class User : DataNotifyBase
    {
        public string UserName { get { return _userName; } set { OnPropertyChanging("UserName"); _userName = value; OnPropertyChanged("UserName"); } }
        public string Email { get { return _email; } set { OnPropertyChanging("Email"); _email = value; OnPropertyChanged("Email"); } }
        public string Password { get { return _password; } set { OnPropertyChanging("Password"); _password = value; OnPropertyChanged("Password"); } }
    }

}
