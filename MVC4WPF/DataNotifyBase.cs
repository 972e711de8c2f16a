using System.ComponentModel;
using System.Linq;

namespace MVC4WPF
{
    /// <summary>
    /// Provides a base class with support for property change notification. Its
    /// primarily intended to be used by model classes or PropertyBag
    /// Implements the PropertyChanged and PropertyChanging event 
    /// implementations taken from INotifyPropertyChanged and INotifyPropertyChanging. 
    /// Deriving from the IPropertyBindingBase interface simplifies and 
    /// unifies the entire Model architecture notification. Exposing (whether through inheritance or publically) simplifies the
    /// exposure and binding of properties of those objects derived from DataNotifyBase.
    /// </summary>
    public class DataNotifyBase : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Same pattern as the controller base: the lock object is nulled on release, adding
        /// afterwards throws and removing is skipped.
        /// </summary>
        private object _propertyChangedEventLock = new object();
        private PropertyChangedEventHandler _propertyChanged = null;

        public event PropertyChangedEventHandler PropertyChanged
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

        /// <summary>
        /// Handlers run synchronously on the raising thread; the null check avoids invoking an
        /// empty delegate.
        /// </summary>
        protected void OnPropertyChangedEvent(object sender, PropertyChangedEventArgs e)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Private and not called from anywhere in this class, so subscribers of a DataNotifyBase
        /// stay attached for its whole lifetime.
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

        /// <summary>
        /// Separate lock from PropertyChanged so the two events never contend with each other.
        /// </summary>
        private object _propertyChangingEventLock = new object();
        private PropertyChangingEventHandler _propertyChanging = null;

        public event PropertyChangingEventHandler PropertyChanging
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
    }
}
