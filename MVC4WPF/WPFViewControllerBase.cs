using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace MVC4WPF
{
    /// <summary>
    /// Abstract base class provides the base implementation for the controller 
    /// in our MVC application architecture for desktop UI clients. 
    /// It supplies the implementation for two key elements of that architecture. 
    /// The first of which is the binding of the underlying View:
    /// Users of a framework always want to work with the View at a higher and more 
    /// abstract level.
    /// They want to talk in terms of Views and, who to open them, close them and 
    /// what they are displayed 
    /// on rather than worry about how they are represented and displayed on the 
    /// platform (.NET WPF in this case)
    /// The set of basic ViewController operations are codified in the IWPFController 
    /// interface 
    /// which ViewController implements. Derived classes support the additional view 
    /// operations 
    /// as required either for this architecture (for example, the IWPFControllerWindow 
    /// interface) 
    /// or whichever view operations they need to support.
    /// 
    /// When the underlying UI framework support binding, the ViewController aggregates 
    /// within itself (through the ViewContract property) 
    /// a reference to the abstract interface of the View. All interaction with the 
    /// View then goes through this interface.
    /// </summary>
    /// <typeparam name="VC">The type name of the View abstract interface</typeparam>

    public abstract class WPFViewControllerBase<VC> : IWPFController
        where VC : IWPFView
    {
        #region CTORs
        /// <summary>
        /// Constructor - establishes initial links between the Controller 
        /// and View it controls
        /// </summary>
        /// <param name="viewContract">A reference to the View contract the Controller
        /// will maintain. The Controller will talk to the View through this
        /// contract.</param>
        protected WPFViewControllerBase(VC viewContract)
        {
            // A bare field assignment cannot throw, so this try never catches anything; a null
            // contract is accepted and only fails later when ViewDispatcher or a derived class
            // touches it.
            try
            {
                _viewContract = viewContract;
            }
            catch { }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Protected internal read-only property helps achieve the "monitoring/supervising
        /// controller" pattern. This property gives the abstract controller in
        /// a derived class a reference to the abstract interface of the View.
        /// Its SetViewWindowContract counterpart helps the Controller indirectly
        /// bind itself to the View.
        /// </summary>
        protected VC ViewContract { get { return _viewContract; } }

        /// <summary>
        /// Resets the contract to null for reference types; after this, ViewDispatcher and any
        /// ViewContract call throw. Called last in managed disposal so the other release steps can
        /// still reach the view.
        /// </summary>
        protected virtual void ReleasePropertyViewContract()
        {
            _viewContract = default(VC);
        }

        /// <summary>
        /// This read-only property exposes the underlying View as a FrameworkElement,
        /// the parent class to all WPF ojects. This may be useful in cases (like the 
        /// main Controller) where generic FrameworkElement logic is needed across many 
        /// Controllers. More importantly, this property supports binding of the View and
        /// Controller parent window show dialogs.
        /// </summary>
        public FrameworkElement ControlledView { get { return ViewContract as FrameworkElement; } }

        /// <summary>
        /// Not cleared by the constructor path; only ParentWindow's setter and
        /// ReleasePropertyParentWindow change it.
        /// </summary>
        private Window _parentWindow = null;

        /// <summary>
        /// If the View's ancestor is a window:
        /// This property is typically set to a non-null reference when a 
        /// "hosted" View and ViewController is 
        /// shown as part of some "dialog" structure.
        /// </summary>
        public Window ParentWindow
        {
            get { return _parentWindow; }
            set
            {
                // Changing fires before the field is written and Changed after, so Changing
                // handlers still read the old window and Changed handlers read the new one. The
                // events fire even when the same window is assigned again.
                this.OnPropertyChanging("ParentWindow");
                _parentWindow = value;
                this.OnPropertyChanged("ParentWindow");
            }
        }

        /// <summary>
        /// Forwards to the view's own dispatcher; throws a NullReferenceException once the contract
        /// has been released by Dispose.
        /// </summary>
        public Dispatcher ViewDispatcher { get { return this.ViewContract.ViewDispatcher; } }

        #endregion

        #region Controls

        /// <summary>
        /// Explicit interface members forward to protected virtuals, so derived controllers
        /// override those and callers only reach them through IWPFController.
        /// </summary>
        void IWPFController.ConfigureController()
        {
            this.ConfigureController();
        }

        bool IWPFController.QueryUnloadView()
        {
            return QueryViewToUnload();
        }

        #endregion

        #region Destruction - Resource Management
        protected virtual void ReleasePropertyParentWindow()
        {
            _parentWindow = null;
        }
        #endregion
        #region Protected Methods

        protected virtual void ConfigureController() { }
        /// <summary>
        /// The default always lets the view unload; override to return false to veto.
        /// </summary>
        protected virtual bool QueryViewToUnload()
        {
            return true;
        }
        #endregion

        #region PropertyChanged Event

        /// <summary>
        /// Set to null on dispose; after that, add locks on null and throws ArgumentNullException,
        /// while remove skips silently because of the null check.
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
                // Guards against the lock object released by ReleasePropertyChangedEvent, so
                // unsubscribing after dispose is a no-op rather than an exception.
                if (_propertyChangedEventLock != null)
                    lock (_propertyChangedEventLock)
                    {
                        _propertyChanged -= value;
                    }
            }
        }
        /// <summary>
        /// Reads the field twice without a copy, so a handler removed on another thread between the
        /// check and the call can leave a null delegate; invocation runs on the caller's thread.
        /// </summary>
        protected void OnPropertyChangedEvent(object sender, PropertyChangedEventArgs e)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Dropping the delegate releases all subscribers so they are not kept alive by this
        /// controller.
        /// </summary>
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

        /// <summary>
        /// Same lifetime rules as the PropertyChanged lock: adding after dispose throws, removing
        /// after dispose is skipped.
        /// </summary>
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

        #region IDisposable Pattern

        /// <summary>
        /// Protected so overriding Dispose methods in derived classes can skip work already done;
        /// it is set only after the base release completes.
        /// </summary>
        protected bool _disposed = false;
        public bool Disposed { get { return _disposed; } }
        void IDisposable.Dispose()
        {
            // Any exception from disposal is swallowed, so callers never see a failed Dispose.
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
            // Makes Dispose idempotent; a second call does nothing.
            if (!_disposed)
            {
                try
                {
                    // Managed members are only released when called from Dispose(), never from a
                    // finalizer, because other objects may already be finalized then.
                    if (disposing)
                    {
                        DisposeManagedResourcesForWPFViewControllerBase();
                    }

                    DisposeUnmanagedResourcesForWPFViewControllerBase();

                    // notify implementers derived from this that they can return without performing the same routine
                    // may be useful in cases such as destructors.
                    _disposed = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Order matters: events and the parent window are released before the view contract, which
        /// is released last.
        /// </summary>
        private void DisposeManagedResourcesForWPFViewControllerBase()
        {
            try
            {
                ReleasePropertyChangedEvent();
                ReleasePropertyChangingEvent();
                ReleasePropertyParentWindow();
                ReleasePropertyViewContract();
            }
            catch { }
        }

        private void DisposeUnmanagedResourcesForWPFViewControllerBase()
        {
        }

        #endregion

        #region Fields
        private VC _viewContract;
        #endregion
    }
}
