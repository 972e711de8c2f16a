/*
 * Exposes the model contract with change notifications, disposes it during contract cleanup, and
 * switches the current user. SetUser stores the user in the view's property bag and requests that
 * user's hosted and RSVP'd dinners. ClearUser removes the user, reloads nearby dinners and empties
 * both per-user lists. The model's completion handlers later fill the bag's collections.
 */
using System;
using System.ComponentModel;

using Nerddinner.Contracts.Controller_Contracts;
using Nerddinner.Contracts.Model_Contracts;
using Nerddinner.CommonDataModel;
using System.Collections.ObjectModel;
using MVC4WPF;

namespace Nerddinner.Controllers
{
	/// <summary>
	/// IWPFControllerModel<Model_Contracts.IDinnerModel>
	/// IWPFController
	/// INotifyPropertyChanged
	/// INotifyPropertyChanging
	/// </summary>
	public partial class DinnerController : IDinnerController
	{
		#region Controller public interface

		/// <summary>
		/// Model Contract property
		/// </summary>
		public IDinnerModel ModelContract
		{
			get
			{
				return _modelContract;
			}
			set
			{
				// Listeners are told before and after the swap; the constructors assign the field
				// directly and raise neither notification.
				OnPropertyChanging("ModelContract");
				_modelContract = value;
				OnPropertyChanged("ModelContract");
			}
		}
		#endregion

		#region Controller Property Declarations

		/// <summary>
		/// Disposes the model contract
		/// </summary>
		protected virtual void ReleasePropertyModelContract()
		{
			((IDisposable)_modelContract).Dispose();
		}

		#endregion

		public void SetUser(User user)
		{
			ViewContract.ViewPropertyBag.CurrentUser = user;
			// The user must not be null, because its UserName is read here.
			ModelContract.GetHostedDinnersAsync(user.UserName);
			ModelContract.GetMyDinnersAsync(user.UserName);
		}

		public void ClearUser()
		{
			ViewContract.ViewPropertyBag.CurrentUser = null;
			// Nearby dinners use the same arguments as the initial load in ConfigureController.
			ModelContract.GetNearbyDinnersAsync(0, 0, 100, true);
			// The lists are emptied directly, since no user name remains to query with.
			ViewContract.ViewPropertyBag.HostedDinners= new ObservableCollection<Dinner>();
			ViewContract.ViewPropertyBag.RsvpDinners = new ObservableCollection<Dinner>();
		}


		/// <summary>
		/// Releases the contract resources
		/// </summary>
		private void ReleaseContractResources()
		{
			//release Model Contract resources
			ReleasePropertyModelContract();
		}
	}
}
