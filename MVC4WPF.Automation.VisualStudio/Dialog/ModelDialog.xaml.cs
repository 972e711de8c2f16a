/*
 * Code-behind for a modal WPF window that picks a model contract and reports back through
 * IModelDialog. Select first raises ItemSelected, then keeps the window open while ViewPropertyBag
 * has no SelectedModelContract. Cancel closes without setting DialogResult, so the interface's
 * ShowDialog returns false. The window raises PropertyChanging and PropertyChanged only when
 * ViewPropertyBag itself is replaced, and each event's handler list has its own lock object.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using MVC4WPF.Automation.VisualStudio.Dialog;
using MVC4WPF.Automation.Dialog;
using MVC4WPF.Automation.Data;

namespace MVC4WPF.Automation.VisualStudio.Dialog
{
	public partial class ModelDialog : Window, IModelDialog
	{
		public ModelDialog()
		{
			InitializeComponent();
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		private void ButtonSelect_Click(object sender, RoutedEventArgs e)
        {
            // Handlers run before the check, so whatever they write to ViewPropertyBag is what the
            // check sees. They also run on every press, including presses that then fail the
            // check.
            OnSelected();
            if (this.ViewPropertyBag.SelectedModelContract == null)
            {
                MessageBox.Show("Please select a model contract to continue.", "Model Contract Not Selected", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
			
			// Setting DialogResult to true is what makes the modal ShowDialog return true.
			this.DialogResult = true;
			this.Close();
		}
		#region IDialogBase Implementation
		event EventHandler<EventArgs> IDialogBase.ItemSelected
		{
			add
			{
				lock (_selectedHandlerLocker)
				{
					_selectedHandler += value;
				}
			}
			remove
			{
				lock (_selectedHandlerLocker)
				{
					_selectedHandler -= value;
				}
			}
		}
		/// <summary>
		/// Window.ShowDialog returns a nullable bool; a null result is treated as a cancel and
		/// becomes false.
		/// </summary>
		bool IDialogBase.ShowDialog() { return this.ShowDialog() ?? false; }
		private void OnSelected()
		{
			if ((_selectedHandler != null))
			{
				_selectedHandler(this, new EventArgs());
			}
		}
		/// <summary>
		/// Backing delegate for the explicitly implemented ItemSelected event, so it can only be
		/// subscribed through an IDialogBase reference. Additions and removals happen under
		/// _selectedHandlerLocker.
		/// </summary>
		private EventHandler<EventArgs> _selectedHandler = null;
		private object _selectedHandlerLocker = new object();
		#endregion


		#region IViewPropertyBag Implementation

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				lock (_propertyChangedEventLock)
				{
					this._propertyChanged += value;
				}
			}
			remove
			{
				lock (_propertyChangedEventLock)
				{
					this._propertyChanged -= value;
				}
			}
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (_propertyChanged != null)
			{
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void CleanupPropertyChangedEvent()
		{
			try
			{
				this._propertyChanged = null;
				this._propertyChangedEventLock = null;
			}
			catch { }
		}

		public event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				lock (_propertyChangingEventLock)
				{
					this._propertyChanging += value;
				}
			}
			remove
			{
				lock (_propertyChangingEventLock)
				{
					this._propertyChanging -= value;
				}
			}
		}

		protected virtual void OnPropertyChanging(string propertyName)
		{
			if (_propertyChanging != null)
			{
				this._propertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}

		private void CleanupPropertyChangingEvent()
		{
			try
			{
				this._propertyChanging = null;
				this._propertyChangingEventLock = null;
			}
			catch { }
		}

		#endregion

		private PropertyChangedEventHandler _propertyChanged = null;
		private PropertyChangingEventHandler _propertyChanging = null;
		private object _propertyChangedEventLock = new object();
		private object _propertyChangingEventLock = new object();
		private ModelDialogPropertyBag _viewPropertyBag = new ModelDialogPropertyBag();
		/// <summary>
		/// Replacing the whole bag raises notifications named "ViewPropertyBag"; changes made
		/// inside the existing bag are not reported here.
		/// </summary>
		public ModelDialogPropertyBag ViewPropertyBag { get { return _viewPropertyBag; } set { OnPropertyChanging("ViewPropertyBag"); _viewPropertyBag = value; OnPropertyChanged("ViewPropertyBag"); } }
	}
}
