/*
 * Backs a modal WPF window that gathers a view contract and, optionally, a controller contract and
 * a model contract, all held in a ControllerDialogPropertyBag. Expander handlers switch the two
 * optional contracts on and off in the bag. The Select handler first raises ItemSelected, then
 * checks the bag, and closes with a true result only when every required selection is present.
 * Callers see the outcome through IDialogBase.ShowDialog, which turns WPF's nullable result into a
 * plain bool. Event subscriptions are taken under locks, and replacing the bag announces the
 * change both before and after.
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
    public partial class ControllerDialog : Window, IControllerDialog, IDialogBase, IViewPropertyBag<ControllerDialogPropertyBag>, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegate for the explicitly implemented IDialogBase.ItemSelected; OnSelected
        /// invokes it.
        /// </summary>
        private EventHandler<EventArgs> _selectedHandler;
        private PropertyChangedEventHandler _propertyChanged;
        private PropertyChangingEventHandler _propertyChanging;
        /// <summary>
        /// Each event has its own lock object, so subscribing to one event never waits on a
        /// subscription to another.
        /// </summary>
        private object _selectedHandlerLocker = new object();
        /// <summary>
        /// Created here so ViewPropertyBag is non-null before any caller or binding reads it, until
        /// a caller assigns a different bag.
        /// </summary>
        private ControllerDialogPropertyBag _viewPropertyBag = new ControllerDialogPropertyBag();
        private object _propertyChangedEventLock = new object();
        private object _propertyChangingEventLock = new object();

        public ControllerDialog() : base()
        {
            // Loads the XAML layout and connects its named controls to the click and expander
            // handlers below.
            this.InitializeComponent();
        }

        /// <summary>
        /// ItemSelected subscribers run on every click, before the checks, even when the dialog
        /// then stays open.
        /// </summary>
        private void ButtonSelect_Click(object sender, RoutedEventArgs e)
        {
            //Raise our event to call our ItemSelected() event handler
            this.OnSelected();

            //Close the dialog here.
            if (this.ViewPropertyBag.SelectedViewContract == null)
            {
                // The checks run in order, and only the first missing selection is reported; no
                // DialogResult is set, so the window stays open for correction.
                MessageBox.Show(
                    "Please select a view contract to continue.",
                    "View Contract Not Selected",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
            else if (this.ViewPropertyBag.ControllerUsesControllerContract && this.ViewPropertyBag.SelectedControllerContract == null)
            {
                // A controller contract is required only while ControllerUsesControllerContract is
                // true, and only the controller-contract expander sets that flag.
                MessageBox.Show(
                    "Please select a controller contract to continue.",
                    "Controller Contract Not Selected",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
            else if (this.ViewPropertyBag.ControllerUsesModelContract && this.ViewPropertyBag.SelectedModelContract == null)
            {
                // The model contract is checked the same way, gated by the flag that the
                // model-contract expander sets.
                MessageBox.Show(
                    "Please select a model contract to continue.",
                    "Model Contract Not Selected",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
            else
            {
                // Setting DialogResult to true makes the pending WPF ShowDialog call return true,
                // and Close then ends the modal loop.
                this.DialogResult = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes IDialogBase.ShowDialog report false.
            this.Close();
        }

        private void ExpanderControllerContract_Expanded(object sender, RoutedEventArgs e)
        {
            // The expander's open state drives this flag, so collapsing it drops the requirement
            // again even if a contract was already selected.
            this.ViewPropertyBag.ControllerUsesControllerContract = true;
        }

        private void ExpanderControllerContract_Collapsed(object sender, RoutedEventArgs e)
        {
            this.ViewPropertyBag.ControllerUsesControllerContract = false;
        }

        private void ExpanderModelContract_Expanded(object sender, RoutedEventArgs e)
        {
            this.ViewPropertyBag.ControllerUsesModelContract = true;
        }

        private void ExpanderModelContract_Collapsed(object sender, RoutedEventArgs e)
        {
            this.ViewPropertyBag.ControllerUsesModelContract = false;
        }

        /// <summary>
        /// Explicit implementation, so subscribers must reach this event through an IDialogBase
        /// reference.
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
            // WPF returns a nullable bool, and a null result is mapped to false so callers get a
            // plain yes or no.
            return this.ShowDialog().GetValueOrDefault(false);
        }

        public ControllerDialogPropertyBag ViewPropertyBag
        {
            get
            {
                return this._viewPropertyBag;
            }
            set
            {
                // PropertyChanging is raised before the assignment and PropertyChanged after it;
                // there is no equality check, so assigning the same bag still raises both.
                this.OnPropertyChanging("ViewPropertyBag");
                this._viewPropertyBag = value;
                this.OnPropertyChanged("ViewPropertyBag");
            }
        }

        private void OnSelected()
        {
            // With no subscribers the delegate is null, and nothing is raised.
            if (this._selectedHandler != null)
            {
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

        /// <summary>
        /// Raised with the property name so bindings on this window can refresh; it does nothing
        /// when no handler is attached.
        /// </summary>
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
    }
}
