/*
 * Implements the dinner contract on a data context. Each public ...Async method hands a query or
 * update to RunAsync, which runs it on the thread pool and posts the result back to the caller's
 * synchronization context, where the matching RaiseEvent method invokes the subscribers. Results
 * cross to CommonDataModel types through ToCommon, and input comes in through ToLocal. Every event
 * keeps its handler delegate and lock object in a field pair that Dispose clears. After that,
 * subscribing or unsubscribing locks on null and throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MVC4WPF;
using Nerddinner.Contracts.EventArguments;
using Nerddinner.Contracts.Model_Contracts;

namespace Nerddinner.Models
{
    /// <summary>
    /// The dinner model: each ...Async call works on the thread pool and raises its
    /// ...AsyncComplete event on the caller's synchronization context.
    /// </summary>
    public class DinnerModel : ModelBase, IDinnerModel
    {
        /// <summary>
        /// Nothing to configure: each operation opens its own data context.
        /// </summary>
        protected override void ConfigureModel()
        {
        }

        #region Model Contract Methods
        public void GetNearbyDinnersAsync(double latitude, double longitude, double radius, bool ignoreLocation)
        {
            RunAsync(() =>
            {
                // A new NerddinnerDataDataContext per call keeps one context from being shared
                // between thread-pool threads.
                IQueryable<Dinner> dinners = new NerddinnerDataDataContext().Dinners;
                // With ignoreLocation set, no filter is added and every dinner is returned.
                if (!ignoreLocation)
                {
                    // The test is a square box in degrees, not a circle: with latitude 47.6,
                    // longitude -122.3 and radius 0.5, a dinner at 47.9, -122.0 passes because
                    // both differences are 0.3, while one at 48.2 fails because the difference is
                    // 0.6.
                    dinners = dinners.Where(d => Math.Abs(d.Latitude - latitude) <= radius && Math.Abs(d.Longitude - longitude) <= radius);
                }
                // ToCommon runs the query here on the worker thread, so the completion gets loaded
                // data rather than a deferred query.
                return ToCommon(dinners);
            }, dinners => RaiseEventGetNearbyDinnersAsyncComplete(this, new CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>(dinners)));
        }

        public void GetHostedDinnersAsync(string userName)
        {
            RunAsync(() => ToCommon(new NerddinnerDataDataContext().Dinners.Where(d => d.HostedBy == userName)),
                     dinners => RaiseEventGetHostedDinnersAsyncComplete(this, new CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>(dinners)));
        }

        public void GetMyDinnersAsync(string userName)
        {
            // Any tests existence per dinner, so a dinner appears once even when the user has
            // several RSVPs to it.
            RunAsync(() => ToCommon(new NerddinnerDataDataContext().Dinners.Where(d => d.Rsvps.Any(r => r.AttendeeName == userName))),
                     dinners => RaiseEventGetMyDinnersAsyncComplete(this, new CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>(dinners)));
        }

        public void CreateDinnerAsync(CommonDataModel.Dinner dinner)
        {
            RunAsync(() =>
            {
                var dataModel = new NerddinnerDataDataContext();
                // ToLocal makes the data-context entity. The completion gets that entity converted
                // after SubmitChanges, so it reflects what the submit wrote back to it.
                var newDinner = dinner.ToLocal();
                dataModel.Dinners.InsertOnSubmit(newDinner);
                dataModel.SubmitChanges();
                return newDinner.ToCommon();
            }, created => RaiseEventCreateDinnerAsyncComplete(this, new CustomEventArgs<CommonDataModel.Dinner>(created)));
        }

        public void GetDinnerAsync(int dinnerId)
        {
            // Single throws when no dinner, or more than one, has this id. The fault surfaces in
            // RunAsync's posted callback as an AggregateException, and GetDinnerAsyncComplete is
            // not raised.
            RunAsync(() => new NerddinnerDataDataContext().Dinners.Single(d => d.DinnerId == dinnerId).ToCommon(),
                     found => RaiseEventGetDinnerAsyncComplete(this, new CustomEventArgs<CommonDataModel.Dinner>(found)));
        }

        public void UpdateDinnerAsync(CommonDataModel.Dinner dinner)
        {
            RunAsync(() =>
            {
                var dataModel = new NerddinnerDataDataContext();
                // Loads the stored row by id and copies the editable fields onto it. DinnerId and
                // the RSVPs are not copied, so they stay as stored. An unknown id makes Single
                // throw, as in GetDinnerAsync.
                var dbd = dataModel.Dinners.Single(d => d.DinnerId == dinner.DinnerId);
                dbd.Title = dinner.Title;
                dbd.EventDate = dinner.EventDate;
                dbd.Description = dinner.Description;
                dbd.HostedBy = dinner.HostedBy;
                dbd.ContactPhone = dinner.ContactPhone;
                dbd.Address = dinner.Address;
                dbd.Country = dinner.Country;
                dbd.Latitude = dinner.Latitude;
                dbd.Longitude = dinner.Longitude;
                dataModel.SubmitChanges();
                // EventArgs.Empty lets a void operation use RunAsync's result-passing shape; the
                // completion forwards it as the event data.
                return EventArgs.Empty;
            }, e => RaiseEventUpdateDinnerAsyncComplete(this, e));
        }

        public void DeleteDinnerAsync(CommonDataModel.Dinner dinner)
        {
            RunAsync(() =>
            {
                var dataModel = new NerddinnerDataDataContext();
                // RSVPs are deleted and submitted first, so none still refers to the dinner when
                // it is removed. Each SubmitChanges commits on its own, so a failure in the second
                // leaves the RSVPs gone and the dinner in place.
                dataModel.Rsvps.DeleteAllOnSubmit(dataModel.Rsvps.Where(r => r.DinnerId == dinner.DinnerId));
                dataModel.SubmitChanges();
                // Deleting through a Where means an unknown id deletes nothing instead of
                // throwing.
                dataModel.Dinners.DeleteAllOnSubmit(dataModel.Dinners.Where(d => d.DinnerId == dinner.DinnerId));
                dataModel.SubmitChanges();
                return EventArgs.Empty;
            }, e => RaiseEventDeleteDinnerAsyncComplete(this, e));
        }

        public void RsvpToDinnerAsync(int dinnerId, string userName)
        {
            RunAsync(() =>
            {
                var dataModel = new NerddinnerDataDataContext();
                // No check is made for an existing RSVP, so repeating the call for the same user
                // and dinner adds another row.
                dataModel.Rsvps.InsertOnSubmit(new Rsvp { DinnerId = dinnerId, AttendeeName = userName });
                dataModel.SubmitChanges();
                return EventArgs.Empty;
            }, e => RaiseEventRsvpToDinnerAsyncComplete(this, e));
        }

        /// <summary>
        /// Runs the work on the thread pool, then posts its result to the completion on the calling
        /// thread's synchronization context (the thread pool's when the caller has none).
        /// </summary>
        private static void RunAsync<T>(Func<T> work, Action<T> complete)
        {
            // Must be read here, on the calling thread; inside the task, Current would be the
            // pool's. With no context, the default SynchronizationContext posts to the thread
            // pool, so completions then run on a pool thread.
            SynchronizationContext caller = SynchronizationContext.Current ?? new SynchronizationContext();
            // The continuation runs whether the work succeeded or faulted. task.Result is read
            // only inside the posted callback, so a fault rethrows there as an AggregateException
            // and complete is never called.
            Task.Run(work).ContinueWith(task => caller.Post(state => complete(task.Result), null));
        }

        private static IEnumerable<CommonDataModel.Dinner> ToCommon(IQueryable<Dinner> dinners)
        {
            // The first ToList runs the query, so the conversion works on loaded objects instead
            // of going to the query provider. The second ToList gives the caller a list it can
            // enumerate repeatedly without redoing the conversion.
            return dinners.ToList().Select(d => d.ToCommon()).ToList();
        }
        #endregion Model Contract Methods

        #region Events
        /// <summary>
        /// The custom accessors combine and remove handlers under this event's own lock object. The
        /// same pattern repeats for each event below.
        /// </summary>
        public event EventHandler<CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>> GetNearbyDinnersAsyncComplete
        {
            add { lock (_getNearbyDinnersAsyncCompleteEventLock) { _getNearbyDinnersAsyncComplete += value; } }
            remove { lock (_getNearbyDinnersAsyncCompleteEventLock) { _getNearbyDinnersAsyncComplete -= value; } }
        }

        protected void RaiseEventGetNearbyDinnersAsyncComplete(object sender, CustomEventArgs<IEnumerable<CommonDataModel.Dinner>> e)
        {
            // Raising does not take the lock. With no subscribers the result is dropped.
            if (_getNearbyDinnersAsyncComplete != null)
            {
                _getNearbyDinnersAsyncComplete(sender, e);
            }
        }

        private void ReleaseEventGetNearbyDinnersAsyncComplete()
        {
            // Clearing the lock object too means any later add or remove locks on null and throws
            // ArgumentNullException.
            _getNearbyDinnersAsyncComplete = null;
            _getNearbyDinnersAsyncCompleteEventLock = null;
        }

        public event EventHandler<CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>> GetHostedDinnersAsyncComplete
        {
            add { lock (_getHostedDinnersAsyncCompleteEventLock) { _getHostedDinnersAsyncComplete += value; } }
            remove { lock (_getHostedDinnersAsyncCompleteEventLock) { _getHostedDinnersAsyncComplete -= value; } }
        }

        protected void RaiseEventGetHostedDinnersAsyncComplete(object sender, CustomEventArgs<IEnumerable<CommonDataModel.Dinner>> e)
        {
            if (_getHostedDinnersAsyncComplete != null)
            {
                _getHostedDinnersAsyncComplete(sender, e);
            }
        }

        private void ReleaseEventGetHostedDinnersAsyncComplete()
        {
            _getHostedDinnersAsyncComplete = null;
            _getHostedDinnersAsyncCompleteEventLock = null;
        }

        public event EventHandler<CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>> GetMyDinnersAsyncComplete
        {
            add { lock (_getMyDinnersAsyncCompleteEventLock) { _getMyDinnersAsyncComplete += value; } }
            remove { lock (_getMyDinnersAsyncCompleteEventLock) { _getMyDinnersAsyncComplete -= value; } }
        }

        protected void RaiseEventGetMyDinnersAsyncComplete(object sender, CustomEventArgs<IEnumerable<CommonDataModel.Dinner>> e)
        {
            if (_getMyDinnersAsyncComplete != null)
            {
                _getMyDinnersAsyncComplete(sender, e);
            }
        }

        private void ReleaseEventGetMyDinnersAsyncComplete()
        {
            _getMyDinnersAsyncComplete = null;
            _getMyDinnersAsyncCompleteEventLock = null;
        }

        public event EventHandler<CustomEventArgs<CommonDataModel.Dinner>> CreateDinnerAsyncComplete
        {
            add { lock (_createDinnerAsyncCompleteEventLock) { _createDinnerAsyncComplete += value; } }
            remove { lock (_createDinnerAsyncCompleteEventLock) { _createDinnerAsyncComplete -= value; } }
        }

        protected void RaiseEventCreateDinnerAsyncComplete(object sender, CustomEventArgs<CommonDataModel.Dinner> e)
        {
            if (_createDinnerAsyncComplete != null)
            {
                _createDinnerAsyncComplete(sender, e);
            }
        }

        private void ReleaseEventCreateDinnerAsyncComplete()
        {
            _createDinnerAsyncComplete = null;
            _createDinnerAsyncCompleteEventLock = null;
        }

        public event EventHandler<CustomEventArgs<CommonDataModel.Dinner>> GetDinnerAsyncComplete
        {
            add { lock (_getDinnerAsyncCompleteEventLock) { _getDinnerAsyncComplete += value; } }
            remove { lock (_getDinnerAsyncCompleteEventLock) { _getDinnerAsyncComplete -= value; } }
        }

        protected void RaiseEventGetDinnerAsyncComplete(object sender, CustomEventArgs<CommonDataModel.Dinner> e)
        {
            if (_getDinnerAsyncComplete != null)
            {
                _getDinnerAsyncComplete(sender, e);
            }
        }

        private void ReleaseEventGetDinnerAsyncComplete()
        {
            _getDinnerAsyncComplete = null;
            _getDinnerAsyncCompleteEventLock = null;
        }

        public event EventHandler UpdateDinnerAsyncComplete
        {
            add { lock (_updateDinnerAsyncCompleteEventLock) { _updateDinnerAsyncComplete += value; } }
            remove { lock (_updateDinnerAsyncCompleteEventLock) { _updateDinnerAsyncComplete -= value; } }
        }

        protected void RaiseEventUpdateDinnerAsyncComplete(object sender, EventArgs e)
        {
            if (_updateDinnerAsyncComplete != null)
            {
                _updateDinnerAsyncComplete(sender, e);
            }
        }

        private void ReleaseEventUpdateDinnerAsyncComplete()
        {
            _updateDinnerAsyncComplete = null;
            _updateDinnerAsyncCompleteEventLock = null;
        }

        public event EventHandler DeleteDinnerAsyncComplete
        {
            add { lock (_deleteDinnerAsyncCompleteEventLock) { _deleteDinnerAsyncComplete += value; } }
            remove { lock (_deleteDinnerAsyncCompleteEventLock) { _deleteDinnerAsyncComplete -= value; } }
        }

        protected void RaiseEventDeleteDinnerAsyncComplete(object sender, EventArgs e)
        {
            if (_deleteDinnerAsyncComplete != null)
            {
                _deleteDinnerAsyncComplete(sender, e);
            }
        }

        private void ReleaseEventDeleteDinnerAsyncComplete()
        {
            _deleteDinnerAsyncComplete = null;
            _deleteDinnerAsyncCompleteEventLock = null;
        }

        public event EventHandler RsvpToDinnerAsyncComplete
        {
            add { lock (_rsvpToDinnerAsyncCompleteEventLock) { _rsvpToDinnerAsyncComplete += value; } }
            remove { lock (_rsvpToDinnerAsyncCompleteEventLock) { _rsvpToDinnerAsyncComplete -= value; } }
        }

        protected void RaiseEventRsvpToDinnerAsyncComplete(object sender, EventArgs e)
        {
            if (_rsvpToDinnerAsyncComplete != null)
            {
                _rsvpToDinnerAsyncComplete(sender, e);
            }
        }

        private void ReleaseEventRsvpToDinnerAsyncComplete()
        {
            _rsvpToDinnerAsyncComplete = null;
            _rsvpToDinnerAsyncCompleteEventLock = null;
        }

        /// <summary>
        /// Clears the handlers and lock objects of all eight events; Dispose reaches this only when
        /// disposing is true.
        /// </summary>
        private void ReleaseContractResources()
        {
            ReleaseEventGetNearbyDinnersAsyncComplete();
            ReleaseEventGetHostedDinnersAsyncComplete();
            ReleaseEventGetMyDinnersAsyncComplete();
            ReleaseEventCreateDinnerAsyncComplete();
            ReleaseEventGetDinnerAsyncComplete();
            ReleaseEventUpdateDinnerAsyncComplete();
            ReleaseEventDeleteDinnerAsyncComplete();
            ReleaseEventRsvpToDinnerAsyncComplete();
        }
        #endregion Events

        #region Dispose Methods
        protected override void Dispose(bool disposing)
        {
            // _disposed is ModelBase's field; once it is set, later calls skip the release and the
            // base call entirely.
            if (!_disposed)
            {
                // Any exception from the release is swallowed, and the finally still lets
                // ModelBase dispose.
                try
                {
                    // Handlers are released only on an explicit Dispose, not on the finalizer path
                    // where disposing is false.
                    if (disposing)
                    {
                        ReleaseContractResources();
                    }
                }
                catch
                {
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
        #endregion Dispose Methods

        #region Resource And Event Fields
        /// <summary>
        /// One lock object and one handler delegate per event. The locks are created with the
        /// instance and nulled only by the Release methods.
        /// </summary>
        private object _getNearbyDinnersAsyncCompleteEventLock = new object();
        private EventHandler<CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>> _getNearbyDinnersAsyncComplete;
        private object _getHostedDinnersAsyncCompleteEventLock = new object();
        private EventHandler<CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>> _getHostedDinnersAsyncComplete;
        private object _getMyDinnersAsyncCompleteEventLock = new object();
        private EventHandler<CustomEventArgs<IEnumerable<CommonDataModel.Dinner>>> _getMyDinnersAsyncComplete;
        private object _createDinnerAsyncCompleteEventLock = new object();
        private EventHandler<CustomEventArgs<CommonDataModel.Dinner>> _createDinnerAsyncComplete;
        private object _getDinnerAsyncCompleteEventLock = new object();
        private EventHandler<CustomEventArgs<CommonDataModel.Dinner>> _getDinnerAsyncComplete;
        private object _updateDinnerAsyncCompleteEventLock = new object();
        private EventHandler _updateDinnerAsyncComplete;
        private object _deleteDinnerAsyncCompleteEventLock = new object();
        private EventHandler _deleteDinnerAsyncComplete;
        private object _rsvpToDinnerAsyncCompleteEventLock = new object();
        private EventHandler _rsvpToDinnerAsyncComplete;
        #endregion Resource And Event Fields
    }
}
