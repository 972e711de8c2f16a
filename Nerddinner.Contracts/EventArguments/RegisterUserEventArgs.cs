using System;

namespace Nerddinner.Contracts.EventArguments
{
    /// <summary>
    /// A registration request: the new user's name, hashed password and email.
    /// </summary>
    public class RegisterUserEventArgs : EventArgs
    {
        public RegisterUserEventArgs(string userName, string password, string email)
        {
            UserName = userName;
            Password = password;
            Email = email;
        }

        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string Email { get; private set; }
    }
}
