/*
 * Drives AccountModel and DinnerModel against a live database and checks the rows through a
 * separate data context. Names get random suffixes so that repeated runs don't collide. Each async
 * call goes through Complete, which subscribes to the matching completion event before starting
 * the call and then blocks until that event fires. One test installs a recording synchronization
 * context to count how many completions were posted through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nerddinner.CommonDataModel;
using Nerddinner.Contracts.EventArguments;
using Nerddinner.Models;
using Dinner = Nerddinner.CommonDataModel.Dinner;
using User = Nerddinner.CommonDataModel.User;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The account and dinner models as the controllers call them, on the SQL Server stand-in.
    /// </summary>
    public class NerddinnerModelTests
    {
        /// <summary>
        /// Counts the completions posted to it, as a UI thread's context would receive them.
        /// </summary>
        class RecordingContext : SynchronizationContext
        {
            /// <summary>
            /// Written from whatever thread posts, hence the interlocked increment; base.Post then
            /// runs the callback on the thread pool.
            /// </summary>
            public int Posts;
            public override void Post(SendOrPostCallback d, object state) { Interlocked.Increment(ref Posts); base.Post(d, state); }
        }

        /// <summary>
        /// Adds the first 12 hex digits of a GUID, so "ann" becomes a 15-character name.
        /// </summary>
        static string Unique(string name) { return name + Guid.NewGuid().ToString("N").Substring(0, 12); }

        static User Register(string name)
        {
            // The password is stored as the SHA-1 hash of "secret", and every login in these tests
            // passes that same hash.
            return new AccountModel().CreateUser(new User { UserName = name, Email = name + "@example.com", Password = "secret".ToSha1Hash() });
        }

        /// <summary>
        /// Starts an async call and waits for the completion it subscribed to.
        /// </summary>
        static T Complete<T>(Action<Action<T>> subscribe, Action start)
        {
            var done = new TaskCompletionSource<T>();
            // TrySetResult tolerates later raises, which matters because handlers from earlier
            // Complete calls on the same event stay subscribed.
            subscribe(e => done.TrySetResult(e));
            start();
            // Fails after 20 seconds with "no completion" instead of hanging the run.
            Assert.True(done.Task.Wait(20000), "no completion");
            return done.Task.Result;
        }

        static List<int> Ids(CustomEventArgs<IEnumerable<Dinner>> e) { return e.Argument.Select(d => d.DinnerId).ToList(); }

        [Fact]
        public void RegisterThenLogInWithTheRightAndAWrongPasswordAndRefuseATakenName()
        {
            var model = new AccountModel();
            string name = Unique("ann");
            Register(name);

            // A correct hash returns the stored user, a wrong one returns null, and a taken name
            // throws a plain Exception with this message.
            Assert.Equal(name + "@example.com", model.Login(name, "secret".ToSha1Hash()).Email);
            Assert.Null(model.Login(name, "wrong".ToSha1Hash()));
            var taken = Assert.Throws<Exception>(() => Register(name));
            Assert.Equal("That user name already exists. Please try another.", taken.Message);
        }

        [Fact]
        public void EditEmailThenForgotPasswordResetsItToTheEmailsHashAndRefusesAnUnknownName()
        {
            var model = new AccountModel();
            string name = Unique("bob");
            var user = Register(name);
            user.Email = "bob@elsewhere.org";
            model.EditUser(user);

            // This resets the password to the hash of the current email, so the old hash no longer
            // logs in.
            model.ForgotPassword(name);

            Assert.Null(model.Login(name, "secret".ToSha1Hash()));
            Assert.Equal("bob@elsewhere.org", model.Login(name, "bob@elsewhere.org".ToSha1Hash()).Email);
            var unknown = Assert.Throws<Exception>(() => model.ForgotPassword(Unique("nobody")));
            Assert.Equal("That user name does not exist.", unknown.Message);
        }

        [Fact]
        public void DeletingAUserRemovesTheirDinnersAndEveryRsvpToOrByThem()
        {
            var dinners = new DinnerModel();
            var host = Register(Unique("host"));
            var guest = Register(Unique("guest"));
            // Returns the id assigned to a new dinner hosted by the given name.
            Func<string, int> create = by => Complete<CustomEventArgs<Dinner>>(h => dinners.CreateDinnerAsyncComplete += (s, e) => h(e),
                () => dinners.CreateDinnerAsync(new Dinner { Title = "Supper", EventDate = DateTime.Today, HostedBy = by })).Argument.DinnerId;
            int hosted = create(host.UserName);
            int guestsOwn = create(guest.UserName);
            // The guest RSVPs to the host's dinner, and the host RSVPs to the guest's dinner.
            // After the host is deleted, both RSVPs must be gone while the guest's dinner stays.
            Complete<EventArgs>(h => dinners.RsvpToDinnerAsyncComplete += (s, e) => h(e), () => dinners.RsvpToDinnerAsync(hosted, guest.UserName));
            Complete<EventArgs>(h => dinners.RsvpToDinnerAsyncComplete += (s, e) => h(e), () => dinners.RsvpToDinnerAsync(guestsOwn, host.UserName));

            new AccountModel().DeleteUser(host);

            // A fresh data context reads the database directly rather than through the models.
            var data = new NerddinnerDataDataContext();
            Assert.Null(new AccountModel().Login(host.UserName, "secret".ToSha1Hash()));
            Assert.Empty(data.Dinners.Where(d => d.DinnerId == hosted).ToList());
            Assert.Empty(data.Rsvps.Where(r => r.DinnerId == hosted || r.AttendeeName == host.UserName).ToList());
            Assert.Single(data.Dinners.Where(d => d.DinnerId == guestsOwn).ToList());
        }

        [Fact]
        public void HostListRsvpUpdateAndDeleteADinnerWithCompletionsOnTheCallersContext()
        {
            var context = new RecordingContext();
            // Installed before any model call; it is cleared in finally so later tests on this
            // thread don't post through it.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                var model = new DinnerModel();
                var host = Register(Unique("host"));
                var guest = Register(Unique("guest"));
                var dinner = new Dinner { Title = "Supper", EventDate = DateTime.Today.AddDays(7), HostedBy = host.UserName, Description = "Soup", Address = "1 Road", Country = "NZ", ContactPhone = "555" };

                var created = Complete<CustomEventArgs<Dinner>>(h => model.CreateDinnerAsyncComplete += (s, e) => h(e), () => model.CreateDinnerAsync(dinner)).Argument;
                Assert.NotEqual(0, created.DinnerId);
                Assert.Contains(created.DinnerId, Ids(Complete<CustomEventArgs<IEnumerable<Dinner>>>(h => model.GetHostedDinnersAsyncComplete += (s, e) => h(e), () => model.GetHostedDinnersAsync(host.UserName))));
                Assert.Contains(created.DinnerId, Ids(Complete<CustomEventArgs<IEnumerable<Dinner>>>(h => model.GetNearbyDinnersAsyncComplete += (s, e) => h(e), () => model.GetNearbyDinnersAsync(0, 0, 100, true))));

                Complete<EventArgs>(h => model.RsvpToDinnerAsyncComplete += (s, e) => h(e), () => model.RsvpToDinnerAsync(created.DinnerId, guest.UserName));
                var mine = Complete<CustomEventArgs<IEnumerable<Dinner>>>(h => model.GetMyDinnersAsyncComplete += (s, e) => h(e), () => model.GetMyDinnersAsync(guest.UserName));
                // The dinner the guest RSVPed to must be among the guest's dinners, with exactly
                // one RSVP, by the guest.
                Assert.Equal(guest.UserName, mine.Argument.Single(d => d.DinnerId == created.DinnerId).Rsvps.Single().AttendeeName);

                created.Title = "Dinner party";
                Complete<EventArgs>(h => model.UpdateDinnerAsyncComplete += (s, e) => h(e), () => model.UpdateDinnerAsync(created));
                Assert.Equal("Dinner party", Complete<CustomEventArgs<Dinner>>(h => model.GetDinnerAsyncComplete += (s, e) => h(e), () => model.GetDinnerAsync(created.DinnerId)).Argument.Title);

                Complete<EventArgs>(h => model.DeleteDinnerAsyncComplete += (s, e) => h(e), () => model.DeleteDinnerAsync(created));
                Assert.DoesNotContain(created.DinnerId, Ids(Complete<CustomEventArgs<IEnumerable<Dinner>>>(h => model.GetMyDinnersAsyncComplete += (s, e) => h(e), () => model.GetMyDinnersAsync(guest.UserName))));
                // Deleting a dinner must also delete its RSVPs.
                Assert.Empty(new NerddinnerDataDataContext().Rsvps.Where(r => r.DinnerId == created.DinnerId).ToList());
                // Nine async calls were made here (create, hosted, nearby, RSVP, my dinners,
                // update, get, delete, my dinners again), so each completion was posted exactly
                // once through the caller's context.
                Assert.Equal(9, context.Posts);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }
    }
}
