using System;
using System.Linq;

namespace MVC4WPF
{
    /// <summary>
    /// Abstract base class to support "thick client" applications designed using
    /// MVC where the desktop client manages all the information. State (data property bag) is not maintained
    /// across transactions with the service. (or not at all the case - there may be circumstances
    /// where state should be maintained on the service). As opposed to a "thin client" solution 
    /// where the State needs to be maintained primarily across Tier boundaries, in a "thick client" solution there is less of a need to worry about 
    /// the details of Validation, Threading, and Transactions across these same boundaries. Rather, these are
    /// handled between Model and Controller. This alleviates the need for the PropertyBag
    /// to support INotifyDataErrorInfo and IDataErrorInfo.
    /// We use standard .NET Notification Interfaces (INotifyPropertyChanging and INotifyPropertyChanged) and implement a "Controller Pattern" 
    /// whereby the ViewModel (Controller) "monitors" or supervises the Model and implements support for model->property binding to the View, 
    /// INPC (interface notify property changed), Flag (boolean) based validation 
    /// for properties that should be read only, a pattern for dispatching commands from the View onto the Model, an 
    /// implementation of IDisposable pattern, and a few other graces as well.
    /// To see how to those details: navigate to the WPFViewModelBase 
    /// where those details are handled.
    /// </summary>
    public abstract class PropertyBagBase : DataNotifyBase
    {
        /// <summary>
        /// Protected so the bag is only ever created through a derived type; all notification comes
        /// from DataNotifyBase.
        /// </summary>
        protected PropertyBagBase()
        { }
    }
}
