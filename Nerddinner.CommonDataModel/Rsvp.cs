/*
 * Holds one RSVP's attendee name, dinner id and RSVP id, each setter raising a changing
 * notification before the field is stored and a changed notification after, as Dinner does.
 */
using MVC4WPF;

namespace Nerddinner.CommonDataModel
{
    public partial class Rsvp : DataNotifyBase
    {
        public string AttendeeName { get { return _attendeeName; } set { OnPropertyChanging("AttendeeName"); _attendeeName = value; OnPropertyChanged("AttendeeName"); } }
        public int DinnerId { get { return _dinnerId; } set { OnPropertyChanging("DinnerId"); _dinnerId = value; OnPropertyChanged("DinnerId"); } }
        public int RsvpId { get { return _rsvpId; } set { OnPropertyChanging("RsvpId"); _rsvpId = value; OnPropertyChanged("RsvpId"); } }
    }
}
