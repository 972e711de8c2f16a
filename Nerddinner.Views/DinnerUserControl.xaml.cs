/*
 * Implements a WPF dinner panel that turns button clicks into events for an outside listener,
 * while a property bag holds the shared state: the current user, the hosted dinners and the
 * selected dinner. Selecting a list item stores it as the selected dinner and recomputes which
 * action buttons are shown. The Host button only creates a draft dinner locally, and the Save
 * button later publishes it through NewDinner once validation passes. Edit, delete and RSVP clicks
 * raise SaveDinner, DeleteDinner and Rsvp with the selected dinner's data. Each event has its own
 * delegate field and lock object, and the Release methods set these to null.
 */
using MVC4WPF;
using Nerddinner.CommonDataModel;
using Nerddinner.Contracts.Property_Bags;
using Nerddinner.Contracts.View_Contracts;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Nerddinner.Contracts.EventArguments;

namespace Nerddinner.Views
{
    public partial class DinnerUserControl : WPFViewUserControl, IDinnerUserControl, IWPFViewUserControl, IWPFView, INotifyPropertyChanged, INotifyPropertyChanging, IViewPropertyBag<DinnerUserControlPropertyBag>
    {
        #region Fields

        /// <summary>
        /// Created up front so click handlers and SetButtonVisibilities can read the bag before
        /// anything is assigned through the ViewPropertyBag setter.
        /// </summary>
        private DinnerUserControlPropertyBag _viewPropertyBag = new DinnerUserControlPropertyBag();
        #endregion

        #region Event Delegates

        /// <summary>
        /// Backing delegates for the six events; each stays null until a handler subscribes, which
        /// is why every RaiseEvent method checks for null before invoking.
        /// </summary>
        private System.EventHandler _search;
        private System.EventHandler<CustomEventArgs<Dinner>> _newDinner;
        private System.EventHandler<CustomEventArgs<Dinner>> _saveDinner;
        private System.EventHandler<CustomEventArgs<Dinner>> _selectDinner;
        private System.EventHandler<CustomEventArgs<Dinner>> _deleteDinner;
        private System.EventHandler<RsvpEventArgs> _rsvp;
        #endregion

        #region Event Lock Fields

        /// <summary>
        /// One lock per event, so subscribing to one event never waits on another event's lock.
        /// </summary>
        private object _searchEventLock = new object();
        private object _newDinnerEventLock = new object();
        private object _saveDinnerEventLock = new object();
        private object _selectDinnerEventLock = new object();
        private object _deleteDinnerEventLock = new object();
        private object _rsvpEventLock = new object();
        #endregion  
        #region Constructors

        public DinnerUserControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers

        private void HostDinnerButton_Click(object sender, RoutedEventArgs e)
        {
            // No DinnerId is set here, and SetButtonVisibilities treats a DinnerId of 0 as an
            // unsaved dinner, showing Save rather than Edit. HostedBy is the current user so
            // validation's host rule passes, and Rsvps starts as an empty collection rather than
            // null.
            var newDinner = new Dinner()
            {
                Title = "New dinner",
                EventDate = DateTime.Now.AddDays(7),
                HostedBy = ViewPropertyBag.CurrentUser.UserName,
                Rsvps = new System.Collections.ObjectModel.ObservableCollection<Rsvp>()
            };

            // Adding to HostedDinners before selecting matters, because SetButtonVisibilities
            // derives CurrentDinnerIsHosted from HostedDinners.Contains, so the draft counts as
            // hosted and shows Delete.
            ViewPropertyBag.HostedDinners.Add(newDinner);

            // SelectedDinner is not assigned here; selecting the item in the list drives the
            // selection and button refresh.
            HostedDinnersListBox.SelectedItem = newDinner;
        }


        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            // Search carries no data, so the shared EventArgs.Empty instance is passed.
            RaiseEventSearch(this, EventArgs.Empty);
        }

        private void RSVPButton_Click(object sender, RoutedEventArgs e)
        {


           // Sends only the selected dinner's id and the current user's name. The RSVP button is
           // shown only for a dinner the user neither hosts nor has already RSVPed to.
           RaiseEventRsvp(this, new RsvpEventArgs(this.ViewPropertyBag.SelectedDinner.DinnerId, this.ViewPropertyBag.CurrentUser.UserName));
        }

        private void EditDinnerButton_Click(object sender, RoutedEventArgs e)
        {
            // A failed validation has already shown its message box, so nothing is raised and the
            // user can correct the fields.
            if (ValidateDinnerData())
            {
                RaiseEventSaveDinner(this, new CustomEventArgs<Dinner>(ViewPropertyBag.SelectedDinner));
            }
        }

        private void DeleteDinnerButton_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit Yes raises DeleteDinner; answering No leaves the dinner untouched.
            if (MessageBox.Show("Are you sure you want to delete this dinner? All information will be lost.", "Are you sure?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                RaiseEventDeleteDinner(this, new CustomEventArgs<Dinner>(ViewPropertyBag.SelectedDinner));
            }
        }

        private void SaveDinnerButton_Click(object sender, RoutedEventArgs e)
        {
            // Same validation as Edit, but this raises NewDinner rather than SaveDinner, because
            // the Save button is only visible for dinners whose DinnerId is 0.
            if (ValidateDinnerData())
            {
                RaiseEventNewDinner(this, new CustomEventArgs<Dinner>(ViewPropertyBag.SelectedDinner));
            }
        }


        /// <summary>
        /// Event handler for any of the Dinner listboxes.
        /// If a dinner has been selected from this listbox,
        /// then clear out the selection from the other listboxes
        /// to avoid confusion
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Pure deselections, including those caused by clearing the other listboxes below,
            // have no added items. They keep the previous SelectedDinner and only recompute the
            // buttons.
            if (e.AddedItems.Count > 0)
            {
                // An item that is not a Dinner becomes null here, which SetButtonVisibilities
                // treats as no selection.
                this.ViewPropertyBag.SelectedDinner = e.AddedItems[0] as Dinner;

                // clear out the selection from the other listboxes to avoid confusion
                if (AllDinnersListBox != e.OriginalSource as ListBox) { AllDinnersListBox.SelectedIndex = -1; AllDinnersListBox.Items.Refresh(); }
                // e.OriginalSource identifies the listbox that made the selection, and only that
                // one keeps its selected item. If the source is not a ListBox, the cast yields
                // null and all three listboxes are cleared.
                if (HostedDinnersListBox != e.OriginalSource as ListBox) { HostedDinnersListBox.SelectedIndex = -1; HostedDinnersListBox.Items.Refresh(); }
                if (RsvpDinnersListBox != e.OriginalSource as ListBox) { RsvpDinnersListBox.SelectedIndex = -1; RsvpDinnersListBox.Items.Refresh(); }
            }


            // Runs on every selection change, so the buttons always match the latest
            // SelectedDinner.
            this.SetButtonVisibilities();
        }
        #endregion

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, showing exactly one
        /// message. For example, an empty Title and an empty Address produce only the title
        /// message. It returns true only when every check passes.
        /// </summary>
        private bool ValidateDinnerData()
        {
            bool dinnerDataIsValid = false;

            if (string.IsNullOrEmpty(ViewPropertyBag.SelectedDinner.Title))
            {
                MessageBox.Show("Please enter a title for the dinner.");
            }
            else if (string.IsNullOrEmpty(ViewPropertyBag.SelectedDinner.Description))
            {
                MessageBox.Show("Please enter a description for the dinner.");
            }
            else if (string.IsNullOrEmpty(ViewPropertyBag.SelectedDinner.Address))
            {
                MessageBox.Show("Please enter a address for the dinner.");
            }
            else if (string.IsNullOrEmpty(ViewPropertyBag.SelectedDinner.Country))
            {
                MessageBox.Show("Please enter a country for the dinner.");
            }
            else if (string.IsNullOrEmpty(ViewPropertyBag.SelectedDinner.ContactPhone))
            {
                MessageBox.Show("Please enter a phone number for the host of the dinner.");
            }
            else if (string.IsNullOrEmpty(ViewPropertyBag.SelectedDinner.HostedBy))
            {
                MessageBox.Show("Please enter a host for the dinner.");
            }
            else if (!ViewPropertyBag.SelectedDinner.HostedBy.Equals(ViewPropertyBag.CurrentUser.UserName)
                && !ViewPropertyBag.SelectedDinner.Rsvps.Select(x => x.AttendeeName).Contains(ViewPropertyBag.SelectedDinner.HostedBy))
            {
                // The host must be the current user or the AttendeeName of one of the dinner's
                // Rsvps. For example, HostedBy "x" with no RSVP named "x" is rejected unless the
                // current user is "x". The comparison is string.Equals, which is exact and
                // case-sensitive.
                MessageBox.Show("Please either host the dinner yourself, or select an attendee to host the dinner.");
            }
            else
            {
                dinnerDataIsValid = true;
            }

            return dinnerDataIsValid;
        }

        /// <summary>
        /// Initial user control configurations, such as binding data to controls, etc
        /// </summary> 
        protected override void ConfigureView()
        {

        }
        #region Property Exposure

        /// <summary>
        /// The setter wraps the assignment in changing and changed notifications, so listeners
        /// bound to the old bag see the switch.
        /// </summary>
        public DinnerUserControlPropertyBag ViewPropertyBag
        {
            get
            {
                return this._viewPropertyBag;
            }
            set
            {
                this.OnPropertyChanging("ViewPropertyBag");
                this._viewPropertyBag = value;
                this.OnPropertyChanged("ViewPropertyBag");
            }
        }

        /// <summary>
        /// Releases the local variable for ViewPropertyBag property 
        /// </summary> 
        protected virtual void ReleasePropertyViewPropertyBag()
        {
            // Clears the field without raising property notifications.
            this._viewPropertyBag = null;
        }
        #endregion

        #region Event Exposure

        /// <summary>
        /// Event indicating that a search is requested.
        /// </summary> 
        public event System.EventHandler Search
        {
            add
            {
                // Subscription changes happen under this event's own lock.
                lock (this._searchEventLock)
                {
                    this._search += value;
                }
            }
            remove
            {
                lock (this._searchEventLock)
                {
                    this._search -= value;
                }
            }
        }

        /// <summary>
        /// Raises the Search event.
        /// </summary> 
        protected void RaiseEventSearch(object sender, System.EventArgs e)
        {
            // Handlers run synchronously on the calling thread, in subscription order, before the
            // click handler returns.
            if (_search != null)
            {
                _search(sender, e);
            }
        }



        /// <summary>
        /// Releases the local variable for Search event 
        /// </summary> 
        private void ReleaseEventSearch()
        {
            // Clears both the handler list and its lock object.
            this._search = null;
            this._searchEventLock = null;
        }




        /// <summary>
        /// Event indicating a new dinner is being created, and that it needs to be saved
        /// </summary> 
        public event System.EventHandler<CustomEventArgs<Dinner>> NewDinner
        {
            add
            {
                // Guards concurrent subscribe and unsubscribe on NewDinner.
                lock (this._newDinnerEventLock)
                {
                    this._newDinner += value;
                }
            }
            remove
            {
                lock (this._newDinnerEventLock)
                {
                    this._newDinner -= value;
                }
            }
        }

        /// <summary>
        /// Raises the NewDinner event.
        /// </summary> 
        protected void RaiseEventNewDinner(object sender, CustomEventArgs<Dinner> e)
        {
            if (_newDinner != null)
            {
                // Receives the draft dinner wrapped in CustomEventArgs; listeners are expected to
                // persist it.
                _newDinner(sender, e);
            }
        }

        /// <summary>
        /// Releases the local variable for NewDinner event 
        /// </summary> 
        private void ReleaseEventNewDinner()
        {
            // Drops NewDinner subscribers and the lock together.
            this._newDinner = null;
            this._newDinnerEventLock = null;
        }




        /// <summary>
        /// Event indicating that changes to an existing dinner need to be saved.
        /// </summary> 
        public event System.EventHandler<CustomEventArgs<Dinner>> SaveDinner
        {
            add
            {
                // Guards concurrent subscribe and unsubscribe on SaveDinner.
                lock (this._saveDinnerEventLock)
                {
                    this._saveDinner += value;
                }
            }
            remove
            {
                lock (this._saveDinnerEventLock)
                {
                    this._saveDinner -= value;
                }
            }
        }

        /// <summary>
        /// Raises the SaveDinner event.
        /// </summary> 
        protected void RaiseEventSaveDinner(object sender, CustomEventArgs<Dinner> e)
        {
            if (_saveDinner != null)
            {
                // Receives the edited, already validated SelectedDinner.
                _saveDinner(sender, e);
            }
        }


        /// <summary>
        /// Releases the local variable for SaveDinner event 
        /// </summary> 
        private void ReleaseEventSaveDinner()
        {
            // Drops SaveDinner subscribers and the lock together.
            this._saveDinner = null;
            this._saveDinnerEventLock = null;
        }




        /// <summary>
        /// Event indicating a dinner was selected from the dinner listbox.
        /// </summary> 
        public event System.EventHandler<CustomEventArgs<Dinner>> SelectDinner
        {
            add
            {
                // Guards concurrent subscribe and unsubscribe on SelectDinner.
                lock (this._selectDinnerEventLock)
                {
                    this._selectDinner += value;
                }
            }
            remove
            {
                lock (this._selectDinnerEventLock)
                {
                    this._selectDinner -= value;
                }
            }
        }

        /// <summary>
        /// Raises the SelectDinner event.
        /// </summary> 
        protected void RaiseEventSelectDinner(object sender, CustomEventArgs<Dinner> e)
        {
            if (_selectDinner != null)
            {
                // Invokes SelectDinner handlers with the given dinner.
                _selectDinner(sender, e);
            }
        }


        /// <summary>
        /// Releases the local variable for SelectDinner event 
        /// </summary> 
        private void ReleaseEventSelectDinner()
        {
            // Drops SelectDinner subscribers and the lock together.
            this._selectDinner = null;
            this._selectDinnerEventLock = null;
        }




        /// <summary>
        /// Event indicating that a dinner should be deleted
        /// </summary> 
        public event System.EventHandler<CustomEventArgs<Dinner>> DeleteDinner
        {
            add
            {
                // Guards concurrent subscribe and unsubscribe on DeleteDinner.
                lock (this._deleteDinnerEventLock)
                {
                    this._deleteDinner += value;
                }
            }
            remove
            {
                lock (this._deleteDinnerEventLock)
                {
                    this._deleteDinner -= value;
                }
            }
        }

        /// <summary>
        /// Raises the DeleteDinner event.
        /// </summary> 
        protected void RaiseEventDeleteDinner(object sender, CustomEventArgs<Dinner> e)
        {
            if (_deleteDinner != null)
            {
                // Receives the SelectedDinner only after the user confirmed the deletion.
                _deleteDinner(sender, e);
            }
        }


        /// <summary>
        /// Releases the local variable for DeleteDinner event 
        /// </summary> 
        private void ReleaseEventDeleteDinner()
        {
            // Drops DeleteDinner subscribers and the lock together.
            this._deleteDinner = null;
            this._deleteDinnerEventLock = null;
        }




        /// <summary>
        /// Event indicating that the current user should be added as an attendee for
        /// the currently selected dinner (only occurs for the current user)
        /// </summary> 
        public event System.EventHandler<RsvpEventArgs> Rsvp
        {
            add
            {
                // Guards concurrent subscribe and unsubscribe on Rsvp.
                lock (this._rsvpEventLock)
                {
                    this._rsvp += value;
                }
            }
            remove
            {
                lock (this._rsvpEventLock)
                {
                    this._rsvp -= value;
                }
            }
        }

        /// <summary>
        /// Raises the Rsvp event.
        /// </summary> 
        protected void RaiseEventRsvp(object sender, RsvpEventArgs e)
        {
            if (_rsvp != null)
            {
                // Carries the dinner id and user name rather than the Dinner object.
                _rsvp(sender, e);
            }
        }



        /// <summary>
        /// Releases the local variable for Rsvp event 
        /// </summary> 
        private void ReleaseEventRsvp()
        {
            // Drops Rsvp subscribers and the lock together.
            this._rsvp = null;
            this._rsvpEventLock = null;
        }
        #endregion

        /// <summary>
        /// Sets the visibility of all buttons depending on the user and the current dinner
        /// </summary>
        public void SetButtonVisibilities()
        {
            // CurrentDinnerIsHosted is recomputed on each call by membership in HostedDinners, and
            // it is forced to false when nothing is selected.
            if (this.ViewPropertyBag.SelectedDinner != null)
            {
                this.ViewPropertyBag.CurrentDinnerIsHosted = this.ViewPropertyBag.HostedDinners.Contains(this.ViewPropertyBag.SelectedDinner);
            }
            else
            {
                this.ViewPropertyBag.CurrentDinnerIsHosted = false;
            }

            // A selected dinner with DinnerId 0 is an unsaved draft, so only that case shows Save.
            if (this.ViewPropertyBag.SelectedDinner != null && this.ViewPropertyBag.SelectedDinner.DinnerId == 0)
            {
                this.SaveDinnerButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.SaveDinnerButton.Visibility = Visibility.Collapsed;
            }

            // CurrentDinnerIsHosted can only be true when SelectedDinner is non-null, so reading
            // DinnerId here is reached only with a selection. Edit needs a hosted dinner that is
            // already saved.
            if (this.ViewPropertyBag.CurrentDinnerIsHosted && this.ViewPropertyBag.SelectedDinner.DinnerId != 0)
            {
                this.EditDinnerButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.EditDinnerButton.Visibility = Visibility.Collapsed;
            }

            // Delete is shown for any hosted dinner, including an unsaved draft.
            if (this.ViewPropertyBag.CurrentDinnerIsHosted)
            {
                this.DeleteDinnerButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.DeleteDinnerButton.Visibility = Visibility.Collapsed;
            }

            // RSVP requires a dinner the user does not host, a known user, a selection and a
            // non-null Rsvps list without the user's name. For example, user "a" viewing another
            // host's dinner whose RSVPs are "b" and "c" sees the button; once "a" is listed, it is
            // hidden.
            if (!this.ViewPropertyBag.CurrentDinnerIsHosted
                && this.ViewPropertyBag.CurrentUser != null
                && this.ViewPropertyBag.SelectedDinner != null
                && this.ViewPropertyBag.SelectedDinner.Rsvps != null
                && !(this.ViewPropertyBag.SelectedDinner.Rsvps.Select(x => x.AttendeeName)).Contains(this.ViewPropertyBag.CurrentUser.UserName))
            {
                this.RSVPButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.RSVPButton.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// This section releases all property and event variables.
        /// This is helpful when overriding this contract with a new base, 
        /// you can call this method instead of individually releasing each resource
        /// </summary>
        private void ReleaseContractResources()
        {
            // Releases the property bag first, then each event's delegate and lock.
            ReleasePropertyViewPropertyBag();
            ReleaseEventSearch();
            ReleaseEventNewDinner();
            ReleaseEventSaveDinner();
            ReleaseEventSelectDinner();
            ReleaseEventDeleteDinner();
            ReleaseEventRsvp();
        }
    }
}
