using System;

namespace Nerddinner.Contracts.EventArguments
{
    /// <summary>
    /// An RSVP request: the dinner and the attending user.
    /// </summary>
    public class RsvpEventArgs : EventArgs
    {
        public RsvpEventArgs(int dinnerId, string userName)
        {
            DinnerId = dinnerId;
            UserName = userName;
        }

        public int DinnerId { get; private set; }
        public string UserName { get; private set; }
    }
}
