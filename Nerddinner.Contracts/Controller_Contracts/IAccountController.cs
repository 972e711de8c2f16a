using System;
using MVC4WPF;
using Nerddinner.CommonDataModel;
using Nerddinner.Contracts.EventArguments;

namespace Nerddinner.Contracts.Controller_Contracts
{
    /// <summary>
    /// The account controller: tells when a user logs in, logs out or is updated.
    /// </summary>
    public interface IAccountController : IWPFControllerUserControl
    {
        event EventHandler<CustomEventArgs<User>> UserLoggedIn;
        event EventHandler UserLoggedOut;
        event EventHandler<CustomEventArgs<User>> UserUpdated;
    }
}
