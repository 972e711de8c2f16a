using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace MVC4WPF
{
    /// <summary>
    /// This component is a WPF "Window" View that supports the
    /// paradigm for being the View in the context of an MVC development 
    /// architecture for a desktop client UI.
    /// A window serves as the underlying parent container for a specific 
    /// XAML design panel
    /// in a .NETWPF application project.
    /// The client project's design panel (View) is inserted into the WPFViewWindow as the window's
    /// content.
    /// 
    /// This class supports the abstract IWPFViewWindow interface. Controllers are
    /// typically bound to Views through the URI/namespace of this interface. 
    /// When properly set-up according to the pattern constructed/conceptualized/articulated and 
    /// demonstrated in this architecture,
    /// the underlying Window/View will support ViewClosing and ViewClosed events that go out over
    /// the IWPFViewWindow contract and be directly processed by the Controller.
    /// </summary>
    /// 
    /// <see cref="IWPFViewWindow"/>
    public class WPFViewWindow : Window, IWPFViewWindow
    {
        /// <summary>
        /// Constructs the window and registers the local window event handlers: Closing/Closed
        /// This constructor is appropriate for Views that derive from the WPFViewWindow, such
        /// as the PoolPoundingView and the TodoListView
        /// </summary>
        public WPFViewWindow()
        {
            // Registration order has no effect here; the catch only hides a failure to attach the
            // handlers.
            try
            {
                RegisterWindowClosed();
                RegisterWindowClosing();
            }
            catch { }
        }

        #region IWPFViewWindow Implementation
        /// <summary>
        /// Locks are nulled by ReleaseViewWindowResources; later removes are skipped.
        /// </summary>
        private object _viewclosingEventLock = new object();
        private CancelEventHandler _viewClosing = null;

        event CancelEventHandler IWPFViewWindow.ViewClosing
        {
            add
            {
                lock (_viewclosingEventLock)
                {
                    _viewClosing += value;
                }
            }
            remove
            {
                if (_viewclosingEventLock != null)
                    lock (_viewclosingEventLock)
                    {
                        _viewClosing -= value;
                    }
            }
        }

        private object _viewClosedEventLock = new object();
        private EventHandler<EventArgs> _viewClosed = null;

        event EventHandler<EventArgs> IWPFViewWindow.ViewClosed
        {
            add
            {
                lock (_viewClosedEventLock)
                {
                    _viewClosed += value;
                }
            }
            remove 
            {
                if (_viewClosedEventLock != null)
                    lock (_viewClosedEventLock) 
                    {
                        _viewClosed -= value;
                    }
            }
        }


        void IWPFViewWindow.ShowView()
        {
            ShowView();
        }

        void IWPFViewWindow.ShowViewModal(Window parentWindow) { ShowViewModal(parentWindow); }

        void IWPFViewWindow.HideView() { HideView(); }

        protected void OnViewClosingEvent(object sender, CancelEventArgs e)
        {
            if (_viewClosing != null)
            {
                _viewClosing(sender, e);
            }
        }

        private void ReleaseViewClosingEvent()
        {
            _viewClosing = null;
            _viewclosingEventLock = null;
        }
        private void RegisterWindowClosing()
        {
            this.Closing += new CancelEventHandler(this.WPFViewWindow_Closing);
        }
        /// <summary>
        /// Subscribers see the close first and may cancel it; the window keeps its events until
        /// it has closed and raised ViewClosed.
        /// </summary>
        protected virtual void WPFViewWindow_Closing(object sender, CancelEventArgs e)
        {
            this.OnViewClosingEvent(sender, e);
        }

        protected void OnViewClosedEvent(object sender, EventArgs e)
        {
            if (_viewClosed != null)
            {
                _viewClosed(sender, e);
            }
        }

        private void ReleaseViewClosedEvent()
        {
            _viewClosed = null;
            _viewClosedEventLock = null;
        }
        private void RegisterWindowClosed()
        {
            this.Closed += new EventHandler(this.WPFViewWindow_Closed);
        }

        protected virtual void WPFViewWindow_Closed(object sender, EventArgs e)
        {
            OnViewClosedEvent(sender, e);
            ReleaseViewWindowResources();
        }

        protected virtual void HideView() { Hide(); }
        /// <summary>
        /// A null parent shows nothing. When set, Owner keeps the dialog above that window and
        /// ShowDialog blocks until it closes.
        /// </summary>
        protected virtual void ShowViewModal(Window parentWindow) 
        {
            if (parentWindow != null)
            {
                this.Owner = parentWindow;
                this.ShowDialog();
            }
        }
        protected virtual void ShowView() { Show(); }

        #endregion

        #region IWPFView implementation methods 

        System.Windows.Threading.Dispatcher IWPFView.ViewDispatcher { get { return this.Dispatcher; } }

        void IWPFView.ConfigureView()
        {
            ConfigureView();
        }
        protected virtual void ConfigureView() { }


        #endregion

        #region PropertyChanged Event
        /// <summary>
        /// Lock is nulled by ReleaseViewWindowResources; later adds throw and removes are skipped.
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

        #region Constructor/Destructor Support

        /// <summary>
        /// Detaches the window's own Closing and Closed handlers first, then drops every
        /// subscriber; after this the view raises none of its contract events.
        /// </summary>
        protected void ReleaseViewWindowResources()
        {
            this.Closed -= new EventHandler(this.WPFViewWindow_Closed);
            this.Closing -= new CancelEventHandler(this.WPFViewWindow_Closing);
            ReleasePropertyChangedEvent();
            ReleasePropertyChangingEvent();
            ReleaseViewClosedEvent();
            ReleaseViewClosingEvent();
        }

        #endregion
    }
}
