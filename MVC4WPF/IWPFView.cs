using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace MVC4WPF
{
    /// <summary>
    /// The abstract view every WPF view implements; controllers talk to views only through it.
    /// </summary>
    public interface IWPFView : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Initial view configuration.
        /// </summary>
        void ConfigureView();

        /// <summary>
        /// The dispatcher of the thread that owns the view.
        /// </summary>
        Dispatcher ViewDispatcher { get; }
    }

    /// <summary>
    /// A view shown as a window: it can be shown, shown modally and hidden, and reports its closing.
    /// </summary>
    public interface IWPFViewWindow : IWPFView
    {
        /// <summary>
        /// Raised while the window closes; setting Cancel keeps it open.
        /// </summary>
        event CancelEventHandler ViewClosing;
        event EventHandler<EventArgs> ViewClosed;
        void ShowView();
        void ShowViewModal(Window parentWindow);
        void HideView();
    }

    /// <summary>
    /// A view hosted as a page.
    /// </summary>
    public interface IWPFViewPage : IWPFView
    {
    }

    /// <summary>
    /// A view hosted as a user control.
    /// </summary>
    public interface IWPFViewUserControl : IWPFView
    {
    }

    /// <summary>
    /// A view (or dialog) that exposes its state through a property bag.
    /// </summary>
    /// <typeparam name="T">The property bag type.</typeparam>
    public interface IViewPropertyBag<T>
    {
        T ViewPropertyBag { get; set; }
    }
}
