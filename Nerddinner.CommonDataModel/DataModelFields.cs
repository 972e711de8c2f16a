using System;
using System.Collections.ObjectModel;

namespace Nerddinner.CommonDataModel
{
    /// <summary>
    /// Backing fields of the dinner's notifying properties.
    /// </summary>
    public partial class Dinner
    {
        private string _address;
        private string _contactPhone;
        private string _country;
        private string _description;
        private int _dinnerId;
        private DateTime _eventDate;
        private string _hostedBy;
        private double _latitude;
        private double _longitude;
        private ObservableCollection<Rsvp> _rsvps;
        private string _title;
    }

    /// <summary>
    /// Backing fields of the RSVP's notifying properties.
    /// </summary>
    public partial class Rsvp
    {
        private string _attendeeName;
        private int _dinnerId;
        private int _rsvpId;
    }

    /// <summary>
    /// Backing fields of the user's notifying properties.
    /// </summary>
    public partial class User
    {
        private string _userName;
        private string _email;
        private string _password;
    }
}
