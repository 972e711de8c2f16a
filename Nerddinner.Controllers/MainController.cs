using System;
using System.ComponentModel;
using System.Linq;

using MVC4WPF;

using Nerddinner.Contracts.Controller_Contracts;
using Nerddinner.Contracts.View_Contracts;
using Nerddinner.Contracts.Model_Contracts;
using Nerddinner.Contracts.EventArguments;
using Nerddinner.Contracts.Property_Bags;
using Nerddinner.Contracts;
using System.Windows;
using Nerddinner.CommonDataModel;
using Nerddinner.Views;
using Nerddinner.Models;
using User = Nerddinner.CommonDataModel.User;

namespace Nerddinner.Controllers
{
	/// <summary>
	/// IViewPropertyBag<MainWindowPropertyBag>
	/// ControlledView
	/// DispatcherCheck
	/// INotifyPropertyChanged
	/// INotifyPropertyChanging
	/// ConfigureController
	/// </summary>
	public class MainController : WPFViewWindowControllerBase<IMainWindow>
	{
		/// <summary>
		/// Both child controllers are created in ConfigureController and live as long as this
		/// controller; they are not disposed in ReleaseContractResources.
		/// </summary>
		private IAccountController _accountController;
		private IDinnerController _dinnerController;

		/// <summary>
		/// Creates the account and dinner controllers and wires their events
		/// </summary>
		protected override void ConfigureController()
		{

			#region AccountController
			// create a new accounnt user control
			IAccountUserControl accountUserControl = new AccountUserControl();

			// create a new account model
			IAccountModel accountModel = new AccountModel();
			
			// create a new account controller and pass the user control
			// parent window and account model which is created
			_accountController = new AccountController(accountUserControl, ControlledView as Window, accountModel);
			#endregion

			#region DinnerController
			// create a new dinner user control
			IDinnerUserControl dinnerUserControl = new DinnerUserControl();

			// create a dinner model
			IDinnerModel dinnerModel = new DinnerModel();

			// create a new dinner controller and pass the user control
			// parent window and dinner model which is created
			_dinnerController = new DinnerController(dinnerUserControl, ControlledView as Window, dinnerModel);
			#endregion

			// get the account controlled view from the account controller
			ViewContract.ViewPropertyBag.AccountControl = _accountController.ControlledView;

			// get the dinner controlled view from the dinner controller
			ViewContract.ViewPropertyBag.DinnerControl = _dinnerController.ControlledView;

			//subscribe to account controller events
			_accountController.UserLoggedIn += AccountController_UserLoggedIn;
			// Logout clears the dinner panel's user and lists; login and update both go through
			// SetUser, so an updated user reloads the same way as a fresh login.
			_accountController.UserLoggedOut += AccountController_UserLoggedOut;
			_accountController.UserUpdated += AccountController_UserUpdated;
			
		}

	
		private void ReleaseContractResources()
		{
		}

		/// <summary>
		/// As in the dinner controller, setup errors are swallowed, so a failure while building the
		/// child controllers leaves the window without its account or dinner panels.
		/// </summary>
		public MainController(IMainWindow viewContract)
			: base(viewContract)
		{
			try
			{
				InitializeController();
			}
			catch
			{
				// handle the exception 
				// swallow the exception
			}
		}

		/// <summary>
		/// Required if the you need to show a childWindow from Controller or any other reason
		/// </summary>
		/// <param name="viewContract">View contract</param>
		/// <param name="parentWindow">ParentWindow</param>
		public MainController(IMainWindow viewContract, Window parentWindow)
			: base(viewContract)
		{
			try
			{
				// call the base class parent window property
				ParentWindow = parentWindow;

				InitializeController();
			}
			catch
			{
				// handle the exception 
				// swallow the exception
			}
		}


		/// <summary>
		/// No view events are subscribed; ConfigureController does the real setup by creating the
		/// child controllers and wiring them together.
		/// </summary>
		private void InitializeController()
		{
			// subscribing to the view events
			SubscribeToViewContractEvents();

			// configure the controller
			ConfigureController();
		}

		private void SubscribeToViewContractEvents()
		{
		}


		private void AccountController_UserUpdated(object sender, CustomEventArgs<User> e)
		{
			_dinnerController.SetUser(e.Argument);
		}

		private void AccountController_UserLoggedOut(object sender, EventArgs e)
		{
			_dinnerController.ClearUser();
		}

		private void AccountController_UserLoggedIn(object sender, CustomEventArgs<User> e)
		{
			_dinnerController.SetUser(e.Argument);
		}

		/// <summary>
		/// Nothing is subscribed on the main view, so there is nothing to release; any handler
		/// added later needs its removal here.
		/// </summary>
		private void ReleaseViewEventHandlers()
		{

			if (ViewContract != null)
			{
			}

		}


		#region IDisposable Handlers

		/// <summary>
		/// Releases the managed and unmanaged resources of the controller
		/// </summary>
		/// <param name="disposing">true if manual disposing</param>
		protected override void Dispose(bool disposing)
		{
			// Same pattern as the dinner controller: the _disposed guard stops repeat work, and
			// base.Dispose runs in finally even when cleanup fails.
			if (!_disposed)
			{
				try
				{
					if (disposing)
					{
						// release managed resources
						DisposeManagedResourcesForMainController();
					}
					// release the ummanaged resources
					DisposeUnmanagedResourcesForMainController();
				}
				catch
				{
					// handle the exception 
					// swallow the exception
				}
				finally
				{
					// call the base dispose method
					base.Dispose(disposing);
				}
			}
		}

		/// <summary>
		/// Disposes the managed resources
		/// </summary>
		private void DisposeManagedResourcesForMainController()
		{
			try
			{
				// release the view contract event handlers
				ReleaseViewEventHandlers();

				// release the contract event handlers
				ReleaseContractResources();
			}
			catch
			{
				// handle the exception 
				// swallow the exception
			}
		}

		/// <summary>
		/// Disposes the unmanaged resources
		/// </summary>
		private void DisposeUnmanagedResourcesForMainController()
		{
			try
			{
			}
			catch
			{
				// handle the exception 
				// swallow the exception
			}
		}
		#endregion
	}
}
