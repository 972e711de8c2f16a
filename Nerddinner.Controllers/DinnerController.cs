using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using MVC4WPF;

using Nerddinner.CommonDataModel;
using Nerddinner.Contracts;
using Nerddinner.Contracts.Controller_Contracts;
using Nerddinner.Contracts.EventArguments;
using Nerddinner.Contracts.Model_Contracts;
using Nerddinner.Contracts.Property_Bags;
using Nerddinner.Contracts.View_Contracts;
using Nerddinner.Views;
using Nerddinner.Models;
using Dinner = Nerddinner.CommonDataModel.Dinner;

namespace Nerddinner.Controllers
{
	/// <summary>
	/// IViewPropertyBag<DinnerUserControlPropertyBag>
	/// ControlledView
	/// DispatcherCheck
	/// INotifyPropertyChanged
	/// INotifyPropertyChanging
	/// ConfigureController
	/// </summary>
	public partial class DinnerController : WPFViewUserControlControllerBase<IDinnerUserControl>
	{
		private IDinnerModel _modelContract;

		/// <summary>
		/// All constructors wrap setup in a catch-all, so a failure during event wiring or the
		/// first nearby-dinners request leaves a partly wired controller rather than throwing to
		/// the caller.
		/// </summary>
		public DinnerController(IDinnerUserControl viewContract)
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
		public DinnerController(IDinnerUserControl viewContract, Window parentWindow)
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
		/// Only the overloads that take a model contract set _modelContract before
		/// InitializeController; with the other overloads ModelContract is still null when events
		/// are subscribed, the exception is swallowed and no handlers are attached.
		/// </summary>
		public DinnerController(IDinnerUserControl viewContract, IDinnerModel modelContract)
			: base(viewContract)
		{
			try
			{
				// assign the model contract to the local variable
				_modelContract = modelContract;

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
		/// <param name="modelContract">Model Contract</param>
		public DinnerController(IDinnerUserControl viewContract, Window parentWindow, IDinnerModel modelContract)
			: base(viewContract)
		{
			// ParentWindow is set before InitializeController so handlers that show message boxes
			// already have a window to use.
			try
			{
				// call the base class parent window property
				ParentWindow = parentWindow;

				// assign the model contract to the local variable
				_modelContract = modelContract;

				InitializeController();
			}
			catch
			{
				// handle the exception 
				// swallow the exception
			}
		}

		/// <summary>
		/// Order matters: handlers must be attached to the model before ConfigureController issues
		/// the first asynchronous request, or that completion could arrive with nobody listening.
		/// </summary>
		private void InitializeController()
		{
			// subscribing to the view events
			SubscribeToViewContractEvents();

			// subscribing to the model events
			SubscribeToModelContractEvents();

			// configure the controller
			ConfigureController();
		}

		private void SubscribeToViewContractEvents()
		{
			ViewContract.Search += ViewContract_SearchHandler;
			ViewContract.NewDinner += ViewContract_NewDinnerHandler;
			ViewContract.SaveDinner += ViewContract_SaveDinnerHandler;
			ViewContract.SelectDinner += ViewContract_SelectDinnerHandler;
			ViewContract.DeleteDinner += ViewContract_DeleteDinnerHandler;
			ViewContract.Rsvp += ViewContract_RsvpHandler;
		}

		private void SubscribeToModelContractEvents()
		{
			//Model_Contracts
			ModelContract.CreateDinnerAsyncComplete += ModelContract_CreateDinnerAsyncCompleteHandler;
			ModelContract.GetDinnerAsyncComplete += ModelContract_GetDinnerAsyncCompleteHandler;
			ModelContract.UpdateDinnerAsyncComplete += ModelContract_UpdateDinnerAsyncCompleteHandler;
			ModelContract.DeleteDinnerAsyncComplete += ModelContract_DeleteDinnerAsyncCompleteHandler;
			ModelContract.GetHostedDinnersAsyncComplete += ModelContract_GetHostedDinnersAsyncCompleteHandler;
			ModelContract.GetNearbyDinnersAsyncComplete += ModelContract_GetNearbyDinnersAsyncCompleteHandler;
			ModelContract.RsvpToDinnerAsyncComplete += ModelContract_RsvpToDinnerAsyncCompleteHandler;
			ModelContract.GetMyDinnersAsyncComplete += ModelContract_GetMyDinnersAsyncCompleteHandler;
		}

		/// <summary>
		/// Reloads all three lists after any change. The hosted and joined requests read
		/// CurrentUser.UserName, so this throws when no user is set, for example after ClearUser.
		/// </summary>
		private void RefreshDinnerData()
		{
			// Arguments are passed as 0, 0, 100, true, the same values used by every
			// nearby-dinners request in this controller.
			ModelContract.GetNearbyDinnersAsync(0, 0, 100, true);
			ModelContract.GetHostedDinnersAsync(ViewContract.ViewPropertyBag.CurrentUser.UserName);
			ModelContract.GetMyDinnersAsync(ViewContract.ViewPropertyBag.CurrentUser.UserName);
			// Button visibility is recalculated now and again as each list arrives, because the
			// three requests complete independently and in any order.
			ViewContract.SetButtonVisibilities();
		}

		#region RegisterViewContractEventHandlers
		private void ViewContract_SearchHandler(object sender, EventArgs e)
		{
			ModelContract.GetNearbyDinnersAsync(0, 0, 100, true);
		}

		private void ViewContract_NewDinnerHandler(object sender, CustomEventArgs<Dinner> e)
		{
			ModelContract.CreateDinnerAsync(e.Argument);
		}

		private void ViewContract_SaveDinnerHandler(object sender, CustomEventArgs<Dinner> e)
		{
			ModelContract.UpdateDinnerAsync(e.Argument);
		}

		/// <summary>
		/// Selecting a dinner triggers no model call here; the selection stays in the view.
		/// </summary>
		private void ViewContract_SelectDinnerHandler(object sender, CustomEventArgs<Dinner> e)
		{
		}

		private void ViewContract_DeleteDinnerHandler(object sender, CustomEventArgs<Dinner> e)
		{
			ModelContract.DeleteDinnerAsync(e.Argument);
		}

		private void ViewContract_RsvpHandler(object sender, RsvpEventArgs e)
		{
			ModelContract.RsvpToDinnerAsync(e.DinnerId, e.UserName);
		}

		/// <summary>
		/// Not subscribed in SubscribeToViewContractEvents, so no view event reaches this handler.
		/// </summary>
		private void ViewContract_AddToCalendarHandler(object sender, CustomEventArgs<Dinner> e)
		{
			ParentWindow.MessageBoxShow("This event has been added to your calendar!", "Add to calendar",
				MessageBoxButton.OK, MessageBoxImage.Exclamation);
		}
		#endregion

		#region RegisterModelContractEventHandlers
		/// <summary>
		/// After a create, update, delete or RSVP the selection is cleared before the lists are
		/// reloaded, so the view does not keep pointing at a dinner from the old lists.
		/// </summary>
		private void ModelContract_CreateDinnerAsyncCompleteHandler(object sender, CustomEventArgs<Dinner> e)
		{
			ViewContract.ViewPropertyBag.SelectedDinner = null;
			RefreshDinnerData();
		}
	
		private void ModelContract_GetDinnerAsyncCompleteHandler(object sender, CustomEventArgs<Dinner> e)
		{
			ViewContract.ViewPropertyBag.SelectedDinner = e.Argument;
		}

		private void ModelContract_UpdateDinnerAsyncCompleteHandler(object sender, EventArgs e)
		{
			ViewContract.ViewPropertyBag.SelectedDinner = null;
			RefreshDinnerData();
		}

		private void ModelContract_DeleteDinnerAsyncCompleteHandler(object sender, EventArgs e)
		{
			ViewContract.ViewPropertyBag.SelectedDinner = null;
			RefreshDinnerData();
		}

		/// <summary>
		/// Each completion replaces the whole collection instead of changing it in place, so the
		/// property bag gets a new instance for every result.
		/// </summary>
		private void ModelContract_GetHostedDinnersAsyncCompleteHandler(object sender, CustomEventArgs<IEnumerable<Dinner>> e)
		{
			ViewContract.ViewPropertyBag.HostedDinners = new ObservableCollection<Dinner>(e.Argument);
			ViewContract.SetButtonVisibilities();
		}

		private void ModelContract_GetNearbyDinnersAsyncCompleteHandler(object sender, CustomEventArgs<IEnumerable<Dinner>> e)
		{
			ViewContract.ViewPropertyBag.NearbyDinners = new ObservableCollection<Dinner>(e.Argument);
			ViewContract.SetButtonVisibilities();
		}

		private void ModelContract_RsvpToDinnerAsyncCompleteHandler(object sender, EventArgs e)
		{
			ViewContract.ViewPropertyBag.SelectedDinner = null;
			RefreshDinnerData();
		}

		private void ModelContract_GetMyDinnersAsyncCompleteHandler(object sender, CustomEventArgs<IEnumerable<Dinner>> e)
		{
			ViewContract.ViewPropertyBag.RsvpDinners = new ObservableCollection<Dinner>(e.Argument);
			ViewContract.SetButtonVisibilities();
		}

		#endregion

		/// <summary>
		/// Mirrors SubscribeToViewContractEvents; any handler added there needs a matching removal
		/// here so the disposed controller is no longer referenced by the view.
		/// </summary>
		private void ReleaseViewEventHandlers()
		{

			if (ViewContract != null)
			{
				ViewContract.Search -= ViewContract_SearchHandler;
				ViewContract.NewDinner -= ViewContract_NewDinnerHandler;
				ViewContract.SaveDinner -= ViewContract_SaveDinnerHandler;
				ViewContract.SelectDinner -= ViewContract_SelectDinnerHandler;
				ViewContract.DeleteDinner -= ViewContract_DeleteDinnerHandler;
				ViewContract.Rsvp -= ViewContract_RsvpHandler;
			}

		}

		/// <summary>
		/// Unsubscribes what SubscribeToModelContractEvents attached.
		/// </summary>
		private void ReleaseModelEventHandlers()
		{


			if (ModelContract != null)
			{
				//Model_Contracts
				ModelContract.CreateDinnerAsyncComplete -= ModelContract_CreateDinnerAsyncCompleteHandler;
				ModelContract.GetDinnerAsyncComplete -= ModelContract_GetDinnerAsyncCompleteHandler;
				ModelContract.UpdateDinnerAsyncComplete -= ModelContract_UpdateDinnerAsyncCompleteHandler;
				ModelContract.DeleteDinnerAsyncComplete -= ModelContract_DeleteDinnerAsyncCompleteHandler;
				ModelContract.GetHostedDinnersAsyncComplete -= ModelContract_GetHostedDinnersAsyncCompleteHandler;
				ModelContract.GetNearbyDinnersAsyncComplete -= ModelContract_GetNearbyDinnersAsyncCompleteHandler;
				ModelContract.RsvpToDinnerAsyncComplete -= ModelContract_RsvpToDinnerAsyncCompleteHandler;
				ModelContract.GetMyDinnersAsyncComplete -= ModelContract_GetMyDinnersAsyncCompleteHandler;
			}
		}

		#region IDisposable Handlers

		/// <summary>
		/// Releases the managed and unmanaged resources of the controller
		/// </summary>
		/// <param name="disposing">true if manual disposing</param>
		protected override void Dispose(bool disposing)
		{
			// _disposed comes from the base class; the guard keeps a second Dispose call from
			// releasing the handlers or the model again.
			if (!_disposed)
			{
				try
				{
					if (disposing)
					{
						// release managed resources
						DisposeManagedResourcesForDinnerController();
					}
					// release the ummanaged resources
					DisposeUnmanagedResourcesForDinnerController();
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
		private void DisposeManagedResourcesForDinnerController()
		{
			// The handlers are removed before the model is disposed, so no completion event can
			// reach this controller while its model is being torn down.
			try
			{
				// release the view contract event handlers
				ReleaseViewEventHandlers();

				// release the model contract event handlers
				ReleaseModelEventHandlers();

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
		private void DisposeUnmanagedResourcesForDinnerController()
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


		#region Configuration and bootstrap code
		/// <summary>
		/// Configures the Controller
		/// </summary>
		protected override void ConfigureController()
		{
			// The first load requests only nearby dinners, because no user exists yet; hosted and
			// joined lists arrive through SetUser.
			ModelContract.GetNearbyDinnersAsync(0, 0, 100, true);
		}


		#endregion
	}
}
