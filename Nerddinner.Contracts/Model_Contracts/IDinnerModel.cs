using System;
using System.Collections.Generic;
using MVC4WPF;
using Nerddinner.CommonDataModel;
using Nerddinner.Contracts.EventArguments;

namespace Nerddinner.Contracts.Model_Contracts
{
    /// <summary>
    /// The dinner model. Each ...Async call works off the calling thread and raises its
    /// ...AsyncComplete event on the caller's synchronization context.
    /// </summary>
    public interface IDinnerModel : IModel
    {
        /// <summary>
        /// Dinners within radius (in degrees) of the location, or every dinner when ignoreLocation is set.
        /// </summary>
        void GetNearbyDinnersAsync(double latitude, double longitude, double radius, bool ignoreLocation);
        void GetHostedDinnersAsync(string userName);

        /// <summary>
        /// Dinners the user has RSVP'd to.
        /// </summary>
        void GetMyDinnersAsync(string userName);

        /// <summary>
        /// Stores a new dinner; the completion carries it with its new id.
        /// </summary>
        void CreateDinnerAsync(Dinner dinner);
        void GetDinnerAsync(int dinnerId);
        void UpdateDinnerAsync(Dinner dinner);

        /// <summary>
        /// Deletes the dinner with its RSVPs.
        /// </summary>
        void DeleteDinnerAsync(Dinner dinner);
        void RsvpToDinnerAsync(int dinnerId, string userName);

        event EventHandler<CustomEventArgs<IEnumerable<Dinner>>> GetNearbyDinnersAsyncComplete;
        event EventHandler<CustomEventArgs<IEnumerable<Dinner>>> GetHostedDinnersAsyncComplete;
        event EventHandler<CustomEventArgs<IEnumerable<Dinner>>> GetMyDinnersAsyncComplete;
        event EventHandler<CustomEventArgs<Dinner>> CreateDinnerAsyncComplete;
        event EventHandler<CustomEventArgs<Dinner>> GetDinnerAsyncComplete;
        event EventHandler UpdateDinnerAsyncComplete;
        event EventHandler DeleteDinnerAsyncComplete;
        event EventHandler RsvpToDinnerAsyncComplete;
    }
}
