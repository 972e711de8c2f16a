/*
 * A WPF window for the contract dialog. The Select button first raises ItemSelected, then checks
 * the bound property bag. It then either shows a warning and stays open, or closes with
 * DialogResult true. ItemSelected, PropertyChanged and PropertyChanging each keep a private
 * delegate whose add and remove are serialized by their own lock object. The bag starts as a fresh
 * instance, and replacing it raises PropertyChanging before the store and PropertyChanged after.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using MVC4WPF.Automation.Dialog;

namespace MVC4WPF.Automation.VisualStudio.Dialog
{
    /// <summary>
    /// Dialog for creating a contract: shows the item name and lets the user choose whether the
    /// contract uses a property bag, and which one.
    /// </summary>
    public partial class ContractDialog : Window, IContractDialog, INotifyPropertyChanged
    {
        private EventHandler<EventArgs> _selectedHandler;
        private PropertyChangedEventHandler _propertyChanged;
        private PropertyChangingEventHandler _propertyChanging;
        private object _selectedHandlerLocker = new object();
        private object _propertyChangedEventLock = new object();
        private object _propertyChangingEventLock = new object();
        private ContractDialogPropertyBag _viewPropertyBag = new ContractDialogPropertyBag();

        public ContractDialog() : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A contract that is to use a property bag needs one picked before the dialog closes.
        /// </summary>
        private void ButtonSelect_Click(object sender, RoutedEventArgs e)
        {
            // Handlers run before the check, so any change they make to the bag is what gets
            // checked; they also run on every click, including clicks that end in the warning.
            this.OnSelected();

            // Example: ContractUsesPropertyBag true with SelectedPropertyBag null keeps the window
            // open. Either flag false, or a bag chosen, closes it.
            if (this.ViewPropertyBag.ContractUsesPropertyBag && this.ViewPropertyBag.SelectedPropertyBag == null)
            {
                MessageBox.Show(
                    "Please select a property bag to continue.",
                    "Property Bag Not Selected",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
            else
            {
                // DialogResult true is the only outcome that IDialogBase.ShowDialog reports as
                // true.
                this.DialogResult = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is not set here, so IDialogBase.ShowDialog returns false.
            this.Close();
        }

        public Brush BackgroundBrush
        {
            get { return this.Background; }
            set { this.Background = value; }
        }

        /// <summary>
        /// This event is implemented explicitly, so it can be subscribed only through an
        /// IDialogBase reference.
        /// </summary>
        event EventHandler<EventArgs> IDialogBase.ItemSelected
        {
            add { lock (this._selectedHandlerLocker) { this._selectedHandler += value; } }
            remove { lock (this._selectedHandlerLocker) { this._selectedHandler -= value; } }
        }

        bool IDialogBase.ShowDialog()
        {
            // A null DialogResult counts as false, the same as a cancel.
            return this.ShowDialog().GetValueOrDefault(false);
        }

        private void OnSelected()
        {
            if (this._selectedHandler != null)
            {
                this._selectedHandler(this, new EventArgs());
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { lock (this._propertyChangedEventLock) { this._propertyChanged += value; } }
            remove { lock (this._propertyChangedEventLock) { this._propertyChanged -= value; } }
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
            add { lock (this._propertyChangingEventLock) { this._propertyChanging += value; } }
            remove { lock (this._propertyChangingEventLock) { this._propertyChanging -= value; } }
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            if (this._propertyChanging != null)
            {
                this._propertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        public ContractDialogPropertyBag ViewPropertyBag
        {
            get { return this._viewPropertyBag; }
            set
            {
                this.OnPropertyChanging("ViewPropertyBag");
                this._viewPropertyBag = value;
                this.OnPropertyChanged("ViewPropertyBag");
            }
        }
    }
}
