/*
 * Holds one dinner's data in properties whose setters call OnPropertyChanging with the property's
 * name, store the value in a matching backing field, then call OnPropertyChanged. No setter
 * compares old and new values, so assigning an unchanged value still raises both notifications.
 */
using System;
using System.Collections.ObjectModel;
using MVC4WPF;

namespace Nerddinner.CommonDataModel
{
    public partial class Dinner : DataNotifyBase
    {
        /// <summary>
        /// Each name string must match its property exactly; renaming a property without its
        /// strings leaves listeners watching a name that is never raised.
        /// </summary>
        public string Address { get { return _address; } set { OnPropertyChanging("Address"); _address = value; OnPropertyChanged("Address"); } }
        public string ContactPhone { get { return _contactPhone; } set { OnPropertyChanging("ContactPhone"); _contactPhone = value; OnPropertyChanged("ContactPhone"); } }
        public string Country { get { return _country; } set { OnPropertyChanging("Country"); _country = value; OnPropertyChanged("Country"); } }
        public string Description { get { return _description; } set { OnPropertyChanging("Description"); _description = value; OnPropertyChanged("Description"); } }
        public int DinnerId { get { return _dinnerId; } set { OnPropertyChanging("DinnerId"); _dinnerId = value; OnPropertyChanged("DinnerId"); } }
        public DateTime EventDate { get { return _eventDate; } set { OnPropertyChanging("EventDate"); _eventDate = value; OnPropertyChanged("EventDate"); } }
        public string HostedBy { get { return _hostedBy; } set { OnPropertyChanging("HostedBy"); _hostedBy = value; OnPropertyChanged("HostedBy"); } }
        public double Latitude { get { return _latitude; } set { OnPropertyChanging("Latitude"); _latitude = value; OnPropertyChanged("Latitude"); } }
        public double Longitude { get { return _longitude; } set { OnPropertyChanging("Longitude"); _longitude = value; OnPropertyChanged("Longitude"); } }
        /// <summary>
        /// Only replacing the whole collection raises these notifications; adding or removing an
        /// Rsvp inside it is reported by the ObservableCollection's own CollectionChanged event.
        /// </summary>
        public ObservableCollection<Rsvp> Rsvps { get { return _rsvps; } set { OnPropertyChanging("Rsvps"); _rsvps = value; OnPropertyChanged("Rsvps"); } }
        public string Title { get { return _title; } set { OnPropertyChanging("Title"); _title = value; OnPropertyChanged("Title"); } }
    }
}
