using System;
using System.ComponentModel;
using System.Windows;

namespace MVC4WPF
{
    /// <summary>
    /// The basic controller operations: configuration, the view it controls, the unload query,
    /// change notification and release.
    /// </summary>
    public interface IWPFController : IDisposable, INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// The controlled view as a FrameworkElement, so a parent can host it.
        /// </summary>
        FrameworkElement ControlledView { get; }

        void ConfigureController();

        /// <summary>
        /// False when the view must not be unloaded now.
        /// </summary>
        bool QueryUnloadView();
    }

    /// <summary>
    /// A controller of a window view; passes the view's closing events on over this contract.
    /// </summary>
    public interface IWPFControllerWindow : IWPFController
    {
        event CancelEventHandler ViewClosing;
        event EventHandler<EventArgs> ViewClosed;
        void ShowView();
        void ShowViewModal(Window parentWindow);
        void HideView();
    }

    /// <summary>
    /// A controller of a page view.
    /// </summary>
    public interface IWPFControllerPage : IWPFController
    {
    }

    /// <summary>
    /// A controller of a user-control view.
    /// </summary>
    public interface IWPFControllerUserControl : IWPFController
    {
    }

    /// <summary>
    /// A controller that exposes its state through a property bag.
    /// </summary>
    public interface IControllerPropertyBag<T>
    {
        T ControllerPropertyBag { get; set; }
    }

    /// <summary>
    /// A model that exposes its state through a property bag.
    /// </summary>
    public interface IModelPropertyBag<T>
    {
        T ModelPropertyBag { get; set; }
    }
}
