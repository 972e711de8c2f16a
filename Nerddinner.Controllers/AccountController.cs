/*
 * Connects an account view to an account model: the view's login, edit, register, forgot-password,
 * delete and logout events are handled by calling the model, and the outcome is passed on through
 * UserLoggedIn, UserLoggedOut and UserUpdated. Each constructor stores the optional parent window
 * and model, then subscribes to the view's six events before the base configuration runs. The
 * signed-in user is kept in the view's property bag: it is set on login or registration and
 * cleared on logout or deletion. Disposal unhooks the view events, disposes the model and drops
 * every subscriber.
 */
using System;
using System.Windows;
using MVC4WPF;
using Nerddinner.Contracts.Controller_Contracts;
using Nerddinner.Contracts.EventArguments;
using Nerddinner.Contracts.Model_Contracts;
using Nerddinner.Contracts.Property_Bags;
using Nerddinner.Contracts.View_Contracts;
using Nerddinner.Views;

namespace Nerddinner.Controllers
{
    public class AccountController:MVC4WPF.WPFViewUserControlControllerBase<Nerddinner.Contracts.View_Contracts.IAccountUserControl>, 
                                   Nerddinner.Contracts.Controller_Contracts.IAccountController
    {
        #region Constructors
        /// <summary>
        /// Leaves the model unset, so ModelContract must be assigned before any view event that
        /// calls the model is raised.
        /// </summary>
        public AccountController(IAccountUserControl viewContract):base(viewContract)
        {
            try 
	        {	        
                InitializeController();
	        }
	        catch
	        {  
	        }
        }

        public AccountController(IAccountUserControl viewContract, Window parentWindow):base(viewContract)
        {
            try
            {
                // ParentWindow is assigned here because the handlers show their message boxes
                // through it.
                base.ParentWindow = parentWindow;
                InitializeController();
            }
            catch 
            {
            }
        }

        public AccountController(IAccountUserControl viewContract, IAccountModel modelContract):base(viewContract)
        {
            try
            {
                // The model is stored before subscribing, so handlers never see it unset once the
                // view can raise events.
                _modelContract = modelContract;
                InitializeController();
            }
            catch 
            {
            }
        }

        public AccountController(IAccountUserControl viewContract, Window parentWindow, IAccountModel modelContract):base(viewContract)
        {
            try
            {
                base.ParentWindow = parentWindow;
                _modelContract = modelContract;
                InitializeController();
            }
            catch 
            {
            }
        }
        #endregion Constructors

        #region Child Initialize Method
        private void InitializeController()
        {
            // Subscribing comes before the base configuration, so the view's events are already
            // wired when that configuration runs.
            SubscribeToViewContractEvents();
            base.ConfigureController();
        }
        #endregion Child Initialize Method

        #region Child Configure Methods
        private void SubscribeToViewContractEvents()
        {
            // Each subscription here is matched by an unsubscription in ReleaseViewEventHandlers;
            // adding an event to one list means adding it to the other.
            base.ViewContract.Login += ViewContract_LoginHandler;
            base.ViewContract.ModifyUser += ViewContract_ModifyUserHandler;
            base.ViewContract.RegisterUser += ViewContract_RegisterUserHandler;
            base.ViewContract.ForgotPassword += ViewContract_ForgotPasswordHandler;
            base.ViewContract.DeleteUser += ViewContract_DeleteUserHandler;
            base.ViewContract.Logout += ViewContract_LogoutHandler;
        }
        #endregion Child Configure Methods

        #region View Contract Event Handlers
        private void ViewContract_LoginHandler(object sender, LoginEventArgs e)
        {
            // A null result from the model means the credentials were rejected; only a non-null
            // user is treated as a successful login.
            var user=ModelContract.Login(e.UserName,e.Password);
            if(user!=null)
            {
                // Stores the user in the view's property bag before raising the event, so
                // listeners that read the view see the signed-in user.
                ViewContract.ViewPropertyBag.User=user;
                RaiseEventUserLoggedIn(this, new CustomEventArgs<CommonDataModel.User>(user));
            }
            else
            {
                base.ParentWindow.MessageBoxShow("The user name or password you entered is incorrect.","Please try again", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void ViewContract_ModifyUserHandler(object sender, CustomEventArgs<CommonDataModel.User> e)
        {
            // The same event arguments that arrived from the view are passed on to UserUpdated
            // listeners after the model has saved the edit.
            ModelContract.EditUser(e.Argument);
            RaiseEventUserUpdated(this, e);
        }

        private void ViewContract_RegisterUserHandler(object sender, RegisterUserEventArgs e)
        {
            try
            {
                // Builds a new user from the three registration fields only, and the model returns
                // the created user.
                var user=ModelContract.CreateUser(new CommonDataModel.User
                                                                     {
                                                                         Email=e.Email,
                                                                         Password=e.Password,
                                                                         UserName=e.UserName
                                                                     });
                ViewContract.ViewPropertyBag.User=user;
                // A successful registration counts as a login, so UserLoggedIn is raised rather
                // than a separate registration event.
                RaiseEventUserLoggedIn(this, new CustomEventArgs<CommonDataModel.User>(user));
            }
            catch (Exception exception)
            {
                // A failure from the model is shown to the user as the exception's message, and no
                // user is stored.
                base.ParentWindow.MessageBoxShow(exception.Message);
            }
        }

        private void ViewContract_ForgotPasswordHandler(object sender, CustomEventArgs<string> e)
        {
            try
            {
                // The argument is the single string from the view's event, passed to the model
                // unchanged; the confirmation appears only if the model call returns normally.
                ModelContract.ForgotPassword(e.Argument);
                base.ParentWindow.MessageBoxShow("The password of the provided user has been reset to the user's email address.","Password reset", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception exception)
            {
                base.ParentWindow.MessageBoxShow(exception.Message);
            }
        }

        private void ViewContract_DeleteUserHandler(object sender, CustomEventArgs<CommonDataModel.User> e)
        {
            ModelContract.DeleteUser(e.Argument);
            // Once the account is deleted, the user is cleared and listeners get the same
            // UserLoggedOut event that a plain logout raises.
            ViewContract.ViewPropertyBag.User = null;
            RaiseEventUserLoggedOut(this, new EventArgs());

        }

        private void ViewContract_LogoutHandler(object sender, EventArgs e)
        {
            // Logout does not call the model; it only clears the stored user and notifies
            // listeners.
            ViewContract.ViewPropertyBag.User = null;
            RaiseEventUserLoggedOut(this, new EventArgs());
        }
        #endregion View Contract Event Handlers

        #region Event Unsubscribe Methods
        private void ReleaseViewEventHandlers()
        {
            // The null check lets this run even if the view was never set.
            if(base.ViewContract!=null)
            {
                base.ViewContract.Login -= ViewContract_LoginHandler;
                base.ViewContract.ModifyUser -= ViewContract_ModifyUserHandler;
                base.ViewContract.RegisterUser -= ViewContract_RegisterUserHandler;
                base.ViewContract.ForgotPassword -= ViewContract_ForgotPasswordHandler;
                base.ViewContract.DeleteUser -= ViewContract_DeleteUserHandler;
                base.ViewContract.Logout -= ViewContract_LogoutHandler;
            }
        }
        #endregion Event Unsubscribe Methods

        #region Dispose Methods
        protected override void Dispose(bool disposing)
        {
            // Guards against cleanup running twice when Dispose is called more than once.
            if (!_disposed)
            {
                try
                {
                    // Managed cleanup runs only on an explicit Dispose (disposing true), not on a
                    // finalizer pass.
                    if (disposing)
                    {
                        DisposeManagedResourcesForAccountController();
                    }
                    DisposeUnmanagedResourcesForAccountController();
                }
                catch
                {
                }
                finally
                {
                    // Placed in finally so the base class always performs its own disposal, even
                    // if this class's cleanup throws.
                    base.Dispose(disposing);
                }
            }
        }

        private void DisposeManagedResourcesForAccountController()
        {
            try
            {
                // View handlers are unhooked before the model is disposed, so the view cannot call
                // a handler that would use the disposed model.
                ReleaseViewEventHandlers();
                ReleaseContractResources();
            }
            catch
            {
            }
        }

        private void DisposeUnmanagedResourcesForAccountController()
        {
            try
            {
                
            }
            catch
            {
            }
        }
        #endregion Dispose Methods

        #region WPF Controller Base
        /// <summary>
        /// Empty override; the setup this controller needs is done in InitializeController instead.
        /// </summary>
        protected override void ConfigureController()
        {
           
        }
        #endregion WPF Controller Base

        #region Contract Properties
        public IAccountModel ModelContract
        {
            get 
            { 
                return _modelContract;
            }
                
            set 
            { 
                // The change notifications surround the assignment, so listeners see the old value
                // on Changing and the new one on Changed.
                base.OnPropertyChanging("ModelContract");
                _modelContract=value; 
                base.OnPropertyChanged("ModelContract");
            }
        }

        private IAccountModel _modelContract;
        #endregion Contract Properties

        #region Property Contract Release
            protected virtual void ReleasePropertyModelContract()
            {
                // The cast requires the model to implement IDisposable; an unset model is skipped.
                if (_modelContract != null)
                {
                    ((IDisposable)_modelContract).Dispose();
                }
            }
        #endregion Property Contract Release
        #region Events
        public event EventHandler<CustomEventArgs<CommonDataModel.User>> UserLoggedIn
        {
            add
            {
                // Each event has its own lock object, so changes to one event's subscriber list do
                // not wait on the others.
                lock (_userLoggedInEventLock)
                {
                    _userLoggedIn += value;
                }
            }
            remove
            {
                lock (_userLoggedInEventLock)
                {
                    _userLoggedIn -= value;
                }
            }
        }

        protected void RaiseEventUserLoggedIn(object sender, CustomEventArgs<CommonDataModel.User> e)
        {
            // With no subscribers the delegate is null, and raising the event does nothing.
            if (_userLoggedIn != null)
            {
                _userLoggedIn(sender, e);
            }
        }

        private void ReleaseEventUserLoggedIn()
        {
            _userLoggedIn = null;
            // Nulling the lock object means add and remove would lock on null and throw
            // afterwards, so this runs only as part of disposal.
            _userLoggedInEventLock = null;
        }

        public event EventHandler UserLoggedOut
        {
            add
            {
                lock (_userLoggedOutEventLock)
                {
                    _userLoggedOut += value;
                }
            }
            remove
            {
                lock (_userLoggedOutEventLock)
                {
                    _userLoggedOut -= value;
                }
            }
        }

        protected void RaiseEventUserLoggedOut(object sender, EventArgs e)
        {
            // Reached after logout or account deletion, always with empty event arguments.
            if (_userLoggedOut != null)
            {
                _userLoggedOut(sender, e);
            }
        }

        private void ReleaseEventUserLoggedOut()
        {
            _userLoggedOut = null;
            _userLoggedOutEventLock = null;
        }

        public event EventHandler<CustomEventArgs<CommonDataModel.User>> UserUpdated
        {
            add
            {
                lock (_userUpdatedEventLock)
                {
                    _userUpdated += value;
                }
            }
            remove
            {
                lock (_userUpdatedEventLock)
                {
                    _userUpdated -= value;
                }
            }
        }

        protected void RaiseEventUserUpdated(object sender, CustomEventArgs<CommonDataModel.User> e)
        {
            // Raised only after the model has accepted the edit.
            if (_userUpdated != null)
            {
                _userUpdated(sender, e);
            }
        }

        private void ReleaseEventUserUpdated()
        {
            _userUpdated = null;
            _userUpdatedEventLock = null;
        }


        private void ReleaseContractResources()
        {
            // The model is released first, then the subscriber lists of all three events.
            ReleasePropertyModelContract();
            ReleaseEventUserLoggedIn();
            ReleaseEventUserLoggedOut();
            ReleaseEventUserUpdated();
        }
        #endregion Events

        #region Resource And Event Fields
        /// <summary>
        /// Lock objects are created when the instance is initialized and set to null only by the
        /// matching Release method.
        /// </summary>
        private object _userLoggedInEventLock = new object();
        private EventHandler<CustomEventArgs<CommonDataModel.User>> _userLoggedIn;
        private object _userLoggedOutEventLock = new object();
        private EventHandler _userLoggedOut;
        private object _userUpdatedEventLock = new object();
        private EventHandler<CustomEventArgs<CommonDataModel.User>> _userUpdated;
        #endregion Resource And Event Fields
    }
}
