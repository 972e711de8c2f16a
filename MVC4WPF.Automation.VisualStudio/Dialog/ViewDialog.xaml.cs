/*
 * Backs a modal WPF window in which the user picks a single view contract, held in a
 * ViewDialogPropertyBag. The Select handler raises ItemSelected, then closes with a true result
 * only if the bag holds a selected contract; otherwise it shows a prompt and stays open.
 * IDialogBase.ShowDialog turns WPF's nullable result into a plain bool. Event subscriptions are
 * taken under per-event locks, and replacing the bag raises PropertyChanging before the swap and
 * PropertyChanged after it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.ComponentModel;
using System.Windows.Media.Animation;
using MVC4WPF.Automation.Dialog;

namespace MVC4WPF.Automation.VisualStudio.Dialog
{
    public partial class ViewDialog : Window, IViewDialog, IDialogBase, IViewPropertyBag<ViewDialogPropertyBag>, INotifyPropertyChanged
    {
        private EventHandler<EventArgs> _selectedHandler;
        private PropertyChangedEventHandler _propertyChanged;
        private PropertyChangingEventHandler _propertyChanging;
        private object _selectedHandlerLocker = new object();
        private object _propertyChangedEventLock = new object();
        private object _propertyChangingEventLock = new object();
        /// <summary>
        /// Created up front so ViewPropertyBag is not null before a caller assigns another bag.
        /// </summary>
        private ViewDialogPropertyBag _viewPropertyBag = new ViewDialogPropertyBag();

        public ViewDialog() : base()
        {
            // Loads the XAML layout and connects the Select and Cancel buttons to their handlers.
            this.InitializeComponent();
        }

        /// <summary>
        /// ItemSelected subscribers run on every click, before the check, including clicks that
        /// leave the dialog open.
        /// </summary>
        private void ButtonSelect_Click(object sender, RoutedEventArgs e)
        {
            //Raise our event to call our ItemSelected() event handler
            this.OnSelected();

            //Close the dialog here.
            if (this.ViewPropertyBag.SelectedContract == null)
            {
                // A missing SelectedContract shows this prompt and sets no DialogResult, so the
                // window stays open.
                MessageBox.Show(
                    "Please select a view contract to continue.",
                    "View Contract Not Selected",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
            else
            {
                // DialogResult true ends the modal loop and makes ShowDialog return true.
                this.DialogResult = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without a DialogResult makes ShowDialog return false.
            this.Close();
        }

        /// <summary>
        /// Explicit implementation, so only callers holding an IDialogBase reference can subscribe;
        /// add and remove share one lock.
        /// </summary>
        event EventHandler<EventArgs> IDialogBase.ItemSelected
        {
            add
            {
                lock (this._selectedHandlerLocker)
                {
                    this._selectedHandler += value;
                }
            }
            remove
            {
                lock (this._selectedHandlerLocker)
                {
                    this._selectedHandler -= value;
                }
            }
        }

        bool IDialogBase.ShowDialog()
        {
            // Maps WPF's null result to false.
            return this.ShowDialog().GetValueOrDefault(false);
        }

        private void OnSelected()
        {
            if (this._selectedHandler != null)
            {
                // Raised with a new EventArgs, and skipped when no handler is attached.
                this._selectedHandler(this, new EventArgs());
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                lock (this._propertyChangedEventLock)
                {
                    this._propertyChanged += value;
                }
            }
            remove
            {
                lock (this._propertyChangedEventLock)
                {
                    this._propertyChanged -= value;
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                lock (this._propertyChangingEventLock)
                {
                    this._propertyChanging += value;
                }
            }
            remove
            {
                lock (this._propertyChangingEventLock)
                {
                    this._propertyChanging -= value;
                }
            }
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            if (this._propertyChanging != null)
            {
                this._propertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        public ViewDialogPropertyBag ViewPropertyBag
        {
            get
            {
                return this._viewPropertyBag;
            }
            set
            {
                // There is no equality check, so assigning the same bag still raises both
                // notifications.
                this.OnPropertyChanging("ViewPropertyBag");
                this._viewPropertyBag = value;
                this.OnPropertyChanged("ViewPropertyBag");
            }
        }
    }
}
