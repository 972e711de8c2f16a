/*
 * Lets a WPF Page act as a view in this MVC design by implementing the view contract explicitly,
 * so a controller reaches its dispatcher, configuration hook and change events only through the
 * interface. Each of the two change events keeps a private delegate whose add and remove run under
 * a lock object, and the protected On... methods raise it with a sender chosen by the caller.
 * ReleaseViewResources clears both delegates and their locks, after which raises do nothing.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MVC4WPF
{
    /// <summary>
    /// WPFViewPage is the base class designed to support the markup and design of
    /// an arbitrary WPF control, such as a UserControl, on a MVC in .NET WPF implementation
    /// found in the server "Page" class, but in the client!
    /// </summary>
    public class WPFViewPage : Page, IWPFViewPage
    {
        /// <summary>
        /// <see cref="IWPFView.ConfigureView"/>
        /// </summary>
        void IWPFView.ConfigureView()
        {
            ConfigureView();
        }

        /// <summary>
        /// Empty by default; derived pages override it, and the explicit IWPFView.ConfigureView
        /// above forwards here.
        /// </summary>
        protected virtual void ConfigureView() { }

        /// <summary>
        /// <see cref="IWPFView.ViewDispatcher"/>
        /// </summary>
        Dispatcher IWPFView.ViewDispatcher { get { return this.Dispatcher; } }

        #region PropertyChanged Event
        /// <summary>
        /// Nulled by ReleasePropertyChangedEvent; an add after that throws ArgumentNullException
        /// because lock rejects a null object, so subscribers must attach before release.
        /// </summary>
        private object _propertyChangedEventLock = new object();
        private PropertyChangedEventHandler _propertyChanged = null;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                lock (_propertyChangedEventLock)
                {
                    _propertyChanged += value;
                }
            }
            remove
            {
                if (_propertyChangedEventLock != null)
                    lock (_propertyChangedEventLock)
                    {
                        _propertyChanged -= value;
                    }
            }
        }

        protected void OnPropertyChangedEvent(object sender, PropertyChangedEventArgs e)
        {
            // With no handler attached, or after release, the call does nothing.
            if (_propertyChanged != null)
            {
                _propertyChanged(sender, e);
            }
        }

        private void ReleasePropertyChangedEvent()
        {
            _propertyChanged = null;
            _propertyChangedEventLock = null;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Wraps the name in new event args and passes this page as sender; for example
            // OnPropertyChanged("Title") reaches each handler with PropertyName "Title".
            this.OnPropertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region PropertyChanging Event

        private object _propertyChangingEventLock = new object();
        private PropertyChangingEventHandler _propertyChanging = null;

        event PropertyChangingEventHandler INotifyPropertyChanging.PropertyChanging
        {
            add
            {
                lock (_propertyChangingEventLock)
                {
                    _propertyChanging += value;
                }
            }
            remove
            {
                if (_propertyChangingEventLock != null)
                    lock (_propertyChangingEventLock)
                    {
                        _propertyChanging -= value;
                    }
            }
        }
        protected void OnPropertyChangingEvent(object sender, PropertyChangingEventArgs e)
        {
            if (_propertyChanging != null)
            {
                _propertyChanging(sender, e);
            }
        }
        
        private void ReleasePropertyChangingEvent()
        {
            _propertyChanging = null;
            _propertyChangingEventLock = null;
        }
        protected void OnPropertyChanging(string propertyName)
        {
            this.OnPropertyChangingEvent(this, new PropertyChangingEventArgs(propertyName));
        }
        #endregion

        #region Support for CTOR/DTOR

        /// <summary>
        /// Protected so derived pages can drop every PropertyChanged and PropertyChanging
        /// subscriber at teardown; removes made afterwards are skipped by the null-lock check.
        /// </summary>
        protected void ReleaseViewResources()
        {
            ReleasePropertyChangedEvent();
            ReleasePropertyChangingEvent();
        }

        #endregion
    }
}
