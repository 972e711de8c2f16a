using System;

namespace Nerddinner.Contracts.EventArguments
{
    /// <summary>
    /// A log-in request: the user name and the hashed password.
    /// </summary>
    public class LoginEventArgs : EventArgs
    {
        public LoginEventArgs(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; private set; }
        public string Password { get; private set; }
    }
}
