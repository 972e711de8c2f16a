/*
 * Holds the dinner panel's bindable state behind notifying properties whose setters raise changing
 * before, and changed after, storing the value. Replacing a whole list notifies under that list's
 * property name. Adding to or removing from the existing collection notifies only through
 * ObservableCollection's own collection events.
 */
using System.Collections.ObjectModel;
using MVC4WPF;
using Nerddinner.CommonDataModel;

namespace Nerddinner.Contracts.Property_Bags
{
    /// <summary>
    /// The dinner panel's state: the current user, the selected dinner and the three dinner lists,
    /// which start empty.
    /// </summary>
    public class DinnerUserControlPropertyBag : PropertyBagBase
    {
        private User _currentUser;
        private Dinner _selectedDinner;
        /// <summary>
        /// The lists are created with the instance, so they read as empty rather than null until a
        /// setter stores something else.
        /// </summary>
        private ObservableCollection<Dinner> _nearbyDinners = new ObservableCollection<Dinner>();
        private ObservableCollection<Dinner> _hostedDinners = new ObservableCollection<Dinner>();
        private ObservableCollection<Dinner> _rsvpDinners = new ObservableCollection<Dinner>();
        /// <summary>
        /// False until set.
        /// </summary>
        private bool _currentDinnerIsHosted;

        public User CurrentUser { get { return _currentUser; } set { OnPropertyChanging("CurrentUser"); _currentUser = value; OnPropertyChanged("CurrentUser"); } }
        public Dinner SelectedDinner { get { return _selectedDinner; } set { OnPropertyChanging("SelectedDinner"); _selectedDinner = value; OnPropertyChanged("SelectedDinner"); } }
        public ObservableCollection<Dinner> NearbyDinners { get { return _nearbyDinners; } set { OnPropertyChanging("NearbyDinners"); _nearbyDinners = value; OnPropertyChanged("NearbyDinners"); } }
        public ObservableCollection<Dinner> HostedDinners { get { return _hostedDinners; } set { OnPropertyChanging("HostedDinners"); _hostedDinners = value; OnPropertyChanged("HostedDinners"); } }
        public ObservableCollection<Dinner> RsvpDinners { get { return _rsvpDinners; } set { OnPropertyChanging("RsvpDinners"); _rsvpDinners = value; OnPropertyChanged("RsvpDinners"); } }
        public bool CurrentDinnerIsHosted { get { return _currentDinnerIsHosted; } set { OnPropertyChanging("CurrentDinnerIsHosted"); _currentDinnerIsHosted = value; OnPropertyChanged("CurrentDinnerIsHosted"); } }
    }
}
