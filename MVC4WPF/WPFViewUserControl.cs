/*
 * Gives a WPF UserControl the view contract used by the controllers. Like the page view, it
 * returns its own Dispatcher, forwards configuration to an overridable no-op, and implements
 * PropertyChanged and PropertyChanging explicitly with lock-guarded subscription.
 * ReleaseViewResources ends both events for good.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;

namespace MVC4WPF
{
    /// <summary>
    /// This component is a WPF "User Control" View that supports the
    /// paradigm for being the View in the context of an MVC development 
    /// architecture for a desktop client UI. Usage:
    /// 
    /// <code>
    /// 
    /// public partial class xxxView : WPFViewUserControl/MVC4WPF
    /// {
    ///     public xxxView()
    ///     {
    ///         InitializeComponent();
    ///     }
    /// }
    /// 
    /// </code>
    /// 
    /// </summary>
    public class WPFViewUserControl : System.Windows.Controls.UserControl, IWPFViewUserControl
    {
        #region IWPFView implementation methods 

        /// <summary>
        /// Controllers read this through WPFViewControllerBase.ViewDispatcher to get the dispatcher
        /// of the thread that created this control.
        /// </summary>
        System.Windows.Threading.Dispatcher IWPFView.ViewDispatcher { get { return this.Dispatcher; } }

        void IWPFView.ConfigureView()
        {
            ConfigureView();
        }

        /// <summary>
        /// No-op unless overridden; the explicit IWPFView.ConfigureView above forwards here.
        /// </summary>
        protected virtual void ConfigureView() { }


        #endregion

        #region PropertyChanged Event
        private object _propertyChangedEventLock = new object();
        private PropertyChangedEventHandler _propertyChanged = null;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                // Locking on a null object throws ArgumentNullException, so handlers must be added
                // before ReleaseViewResources runs.
                lock (_propertyChangedEventLock)
                {
                    _propertyChanged += value;
                }
            }
            remove
            {
                // Once ReleasePropertyChangedEvent has nulled the lock, removal is skipped instead
                // of locking on null, so late unsubscribes do nothing.
                if (_propertyChangedEventLock != null)
                    lock (_propertyChangedEventLock)
                    {
                        _propertyChanged -= value;
                    }
            }
        }

        protected void OnPropertyChangedEvent(object sender, PropertyChangedEventArgs e)
        {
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
            // Passes this control as sender; OnPropertyChanging is the matching call to make
            // before a value is stored, as ParentWindow does in the controller base.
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

        #region Control methods

        /// <summary>
        /// Call at teardown from a derived view: it drops all change-event subscribers and their
        /// locks, after which OnPropertyChanged and OnPropertyChanging do nothing.
        /// </summary>
        protected void ReleaseViewResources()
        {
            ReleasePropertyChangedEvent();
            ReleasePropertyChangingEvent();
        }

        #endregion
    }
}
