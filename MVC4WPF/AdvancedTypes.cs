using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace MVC4WPF
{
    #region ***** COMMON ANCESTOR *****
    /// <summary>
    /// Common ancestor to a Model class - if required.
    /// </summary>
    public abstract class ModelBase : IModel
    {
        #region IDisposable Pattern Support
        /// <summary>
        /// Shared with overriding Dispose methods in derived models so they can tell disposal
        /// already happened.
        /// </summary>
        protected bool _disposed = false;
        public bool Disposed { get { return _disposed; } }
        void IDisposable.Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch { }
        }


        /// <summary>
        /// Implementation of IDisposable (Private) that does the
        /// Close/Release semantics required.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call returns without doing anything.
            if (!_disposed)
            {
                try
                {
                    if (disposing)
                    {
                        DisposeManagedResourcesForModelBase();
                    }

                    DisposeUnmanagedResourcesForModelBase();

                    // notify implementers derived from this that they can return without performing the same routine
                    // may be useful in cases such as destructors.
                    _disposed = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Nulls the event delegates and their locks; after this, subscribing throws while
        /// unsubscribing is quietly ignored.
        /// </summary>
        private void DisposeManagedResourcesForModelBase()
        {
            try
            {
                this.ReleasePropertyChangedEvent();
                this.ReleasePropertyChangingEvent();
            }
            catch { }
        }

        private void DisposeUnmanagedResourcesForModelBase()
        {
        }

        #endregion

        /// <summary>
        /// Forwards to the protected virtual so derived models override ConfigureModel and callers
        /// reach it only through IModel.
        /// </summary>
        void IModel.ConfigureModel()
        {
            ConfigureModel();
        }

        protected virtual void ConfigureModel() { }

        #region PropertyChanged Event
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

    }
    #endregion

    #region ***** VIEW BINDING ******
    #region Advanced ViewController Class
    /// <summary>
    /// Derive from this abstract base class to build a ViewController that interfaces with
    /// View through a predefined abstract View interface, such as IWPFView.
    /// This abstract class will help sustain and implement the architecture approaches
    /// that we have been developing using the composite interface pattern
    /// and integrates with the standard abstract interfaces.
    /// </summary>
    /// <typeparam name="VC">A View Contract abstract interface that should be derived
    /// from IWPFView</typeparam>
    public abstract class WPFViewWindowControllerBase<VC> : WPFViewControllerBase<VC>, IWPFControllerWindow
        where VC : IWPFViewWindow
    {
        #region CTORs
        /// <summary>
        /// Constructor - establishes initial links between the Controller 
        /// and View it controls
        /// </summary>
        /// <param name="viewContract">A reference to the View contract the Controller
        /// will maintain. The Controller will talk to the View through this
        /// contract.</param>
        protected WPFViewWindowControllerBase(VC viewContract)
            : base(viewContract)
        {
            // Subscribes in the constructor, so the contract must be non-null here or construction
            // throws here.
            SubscribeToViewContractsViewClosingEvent();
            SubscribeToEventViewClosed();
        }
        #endregion

        #region ViewClosing/ViewClosed IWPFControllerWindow Contract Implementation Methods and Events
        /// <summary>
        /// Event declared as part of the implementation of the IWPFControllerWindow
        /// to pass a ViewClosing event out of the Controller over the Controller contract
        /// </summary>
        private object _viewClosingEventLock = new object();
        /// <summary>
        /// As with the property-change events, the remove accessors below skip a lock that
        /// dispose has nulled.
        /// </summary>
        private CancelEventHandler _viewClosing = null;

        event CancelEventHandler IWPFControllerWindow.ViewClosing
        {
            add
            {
                lock (_viewClosingEventLock)
                {
                    _viewClosing += value;
                }
            }
            remove
            {
                if (_viewClosingEventLock != null)
                    lock (_viewClosingEventLock)
                    {
                        _viewClosing -= value;
                    }
            }
        }

        /// <summary>
        /// Event declared as part of the implementation of the IWPFControllerWindow
        /// to pass a ViewClosed event out of the Controller over the Controller contract
        /// </summary>
        private object _viewClosedEventLock = new object();
        private EventHandler<EventArgs> _viewClosed = null;

        event EventHandler<EventArgs> IWPFControllerWindow.ViewClosed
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

        /// <summary>
        /// Method delegation that maps the IWPFControllerWindow ShowView into the View 
        /// </summary>
        void IWPFControllerWindow.ShowView()
        {
            ShowControlledView();
        }

        /// <summary>
        /// Method delegation that maps the IWPFControllerWindow ShowViewModal into the View 
        /// </summary>
        void IWPFControllerWindow.ShowViewModal(Window parentWindow)
        {
            ShowControlledViewModal(parentWindow);
        }

        /// <summary>
        /// Method delegation that maps the IWPFControllerWindow HideView into the View 
        /// </summary>
        void IWPFControllerWindow.HideView()
        {
            HideControlledView();
        }

        private void SubscribeToEventViewClosed()
        {
            ViewContract.ViewClosed += new EventHandler<EventArgs>(ViewContract_ViewClosed);
        }

        /// <summary>
        /// For conveniece to the Controller, the Controller, having subscribe to these
        /// View contract events through the View contract interface, receives the event
        /// and passes it on over the Controller contract
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ViewContract_ViewClosed(object sender, EventArgs e)
        {
            this.OnViewClosedEvent(sender, e);
        }
        /// <summary>
        /// The original sender is passed through, so subscribers receive the view, not the
        /// controller, as sender.
        /// </summary>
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

        private void ReleaseViewClosedEventSubscription()
        {
            ViewContract.ViewClosed -= new EventHandler<EventArgs>(ViewContract_ViewClosed);
        }

        /// <summary>
        /// For convenience to the Controller, the Controller subscribes to these
        /// View contract events through the View contract interface
        /// </summary>
        private void SubscribeToViewContractsViewClosingEvent()
        {
            ViewContract.ViewClosing += new CancelEventHandler(ViewContract_ViewClosing);
        }

        /// <summary>
        /// For conveniece to the Controller, the Controller, having subscribe to these
        /// View contract events through the View contract interface, receives the event
        /// and passes it on over the Controller contract
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ViewContract_ViewClosing(object sender, CancelEventArgs e)
        {
            // Handlers over the controller contract share the same CancelEventArgs, so setting
            // Cancel there cancels the window close.
            this.OnViewClosingEvent(sender, e);
        }
        private void ReleaseSubscriptionToViewContractsViewClosingEvent()
        {
            ViewContract.ViewClosing -= new CancelEventHandler(ViewContract_ViewClosing);
        }

        /// <summary>
        /// Subscribers run in order and all see the same Cancel flag; a later handler can reset
        /// what an earlier one set.
        /// </summary>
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
            _viewClosingEventLock = null;
        }
        #endregion

        #region Method Placeholders to Enable Conveniences for Derived Classes

        /// <summary>
        /// Mapped to the View contract so Controllers using this have some additional advantages
        /// Can be overidden in the derived class if the derived class needs to much more
        /// functionality into the window show process
        /// </summary>
        protected virtual void ShowControlledView()
        {
            ViewContract.ShowView();
        }

        /// <summary>
        /// A null parent window is ignored silently; no dialog is shown.
        /// </summary>
        protected virtual void ShowControlledViewModal(Window parentWindow)
        {
            if (parentWindow != null)
            {
                ViewContract.ShowViewModal(parentWindow);
            }
        }

        /// <summary>
        /// Mapped to the View contract so Controllers using this have some additional advantages
        /// Can be overidden in the derived class if the derived class needs to much more
        /// functionality into the window hide process
        /// </summary>
        protected virtual void HideControlledView()
        {
            ViewContract.HideView();
        }

        #endregion 

        #region Destruction - Close/Release Pattern Implementation
        /// <summary>
        /// The derived release runs before the base in finally, so the view contract is still set
        /// while subscriptions are removed; the base always runs even if this part throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    if (disposing)
                    {
                        DisposeManagedResourcesForWPFViewWindowControllerBase();
                    }

                    DisposeUnmanagedResourcesForWPFViewWindowControllerBase();
                }
                catch { }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        private void DisposeManagedResourcesForWPFViewWindowControllerBase()
        {
            try
            {
                // Unsubscribing needs the view contract, so this must come before base.Dispose
                // releases it; a new delegate instance unsubscribes because delegates compare by
                // target and method.
                ReleaseSubscriptionToViewContractsViewClosingEvent();
                ReleaseViewClosingEvent();
                ReleaseViewClosedEvent();
                ReleaseViewClosedEventSubscription();
            }
            catch { }
        }

        private void DisposeUnmanagedResourcesForWPFViewWindowControllerBase()
        {
        }

        #endregion
    }
    #endregion
    #endregion
}
