/*
 * Checks that ModelBase, PropertyBagBase and the common data classes raise PropertyChanging before
 * a value changes and PropertyChanged after it. Watch records each event with the value read at
 * that moment, and a disposed model is checked for silence and for how it handles subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MVC4WPF;
using Nerddinner.CommonDataModel;
using Xunit;

namespace Tests
{
    public class NotificationTests
    {
        class CounterModel : ModelBase
        {
            private int _count;
            /// <summary>
            /// Changing is raised before the field is assigned and Changed after, which the
            /// recorded old and new values show.
            /// </summary>
            public int Count { get { return _count; } set { OnPropertyChanging("Count"); _count = value; OnPropertyChanged("Count"); } }
        }

        class CounterBag : PropertyBagBase
        {
            private int _count;
            public int Count { get { return _count; } set { OnPropertyChanging("Count"); _count = value; OnPropertyChanged("Count"); } }
        }

        /// <summary>
        /// Records "changing:Name=old" and "changed:Name=new" as the events arrive.
        /// </summary>
        static List<string> Watch(object source, Func<object> read)
        {
            // The value is read when each event fires, not when the handler is added, so
            // "changing" shows the old value and "changed" the new.
            var seen = new List<string>();
            ((INotifyPropertyChanging)source).PropertyChanging += (s, e) => seen.Add("changing:" + e.PropertyName + "=" + read());
            ((INotifyPropertyChanged)source).PropertyChanged += (s, e) => seen.Add("changed:" + e.PropertyName + "=" + read());
            return seen;
        }

        [Fact]
        public void ModelAndBagRaiseChangingBeforeAndChangedAfterASet()
        {
            var model = new CounterModel();
            var modelSeen = Watch(model, () => model.Count);
            model.Count = 5;

            var bag = new CounterBag();
            var bagSeen = Watch(bag, () => bag.Count);
            bag.Count = 7;

            // Setting 5 on a fresh model records the old 0, then the new 5.
            Assert.Equal(new[] { "changing:Count=0", "changed:Count=5" }, modelSeen);
            Assert.Equal(new[] { "changing:Count=0", "changed:Count=7" }, bagSeen);
        }

        [Fact]
        public void DisposedModelStopsNotifyingRefusesSubscribersAndIgnoresUnsubscribing()
        {
            var model = new CounterModel();
            var seen = Watch(model, () => model.Count);
            ((IDisposable)model).Dispose();
            ((IDisposable)model).Dispose();
            // Disposing twice doesn't throw, and this set must not reach the handlers added before
            // disposal.
            model.Count = 3;

            Assert.True(model.Disposed);
            Assert.Empty(seen);
            PropertyChangedEventHandler handler = (s, e) => { };
            // ThrowsAny also accepts exception types derived from ArgumentNullException; the
            // removal on the next line must not throw at all.
            Assert.ThrowsAny<ArgumentNullException>(() => ((INotifyPropertyChanged)model).PropertyChanged += handler);
            ((INotifyPropertyChanged)model).PropertyChanged -= handler;
        }

        [Fact]
        public void CommonDataModelNotifiesAroundEachSet()
        {
            var dinner = new Dinner();
            var dinnerSeen = Watch(dinner, () => dinner.Title);
            dinner.Title = "Supper";
            var rsvp = new Rsvp();
            var rsvpSeen = Watch(rsvp, () => rsvp.AttendeeName);
            rsvp.AttendeeName = "ann";
            var user = new User();
            var userSeen = Watch(user, () => user.Email);
            user.Email = "a@b.c";

            // The old value concatenates to nothing, so a fresh object shows an empty value after
            // "=".
            Assert.Equal(new[] { "changing:Title=", "changed:Title=Supper" }, dinnerSeen);
            Assert.Equal(new[] { "changing:AttendeeName=", "changed:AttendeeName=ann" }, rsvpSeen);
            Assert.Equal(new[] { "changing:Email=", "changed:Email=a@b.c" }, userSeen);
        }
    }
}
