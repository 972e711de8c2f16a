/*
 * Declares the requests the account panel raises for its controller, each carrying its input in
 * the event arguments, while the panel's displayed state lives in the
 * AccountUserControlPropertyBag it exposes.
 */
using System;
using MVC4WPF;
using Nerddinner.CommonDataModel;
using Nerddinner.Contracts.EventArguments;
using Nerddinner.Contracts.Property_Bags;

namespace Nerddinner.Contracts.View_Contracts
{
    /// <summary>
    /// The account panel: raises the user's account requests.
    /// </summary>
    public interface IAccountUserControl : IWPFViewUserControl, IViewPropertyBag<AccountUserControlPropertyBag>
    {
        event EventHandler<LoginEventArgs> Login;
        event EventHandler<CustomEventArgs<User>> ModifyUser;
        event EventHandler<RegisterUserEventArgs> RegisterUser;
        event EventHandler<CustomEventArgs<String>> ForgotPassword;
        event EventHandler<CustomEventArgs<User>> DeleteUser;
        event EventHandler Logout;
    }
}
