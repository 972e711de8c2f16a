using System;

namespace MVC4WPF.Automation.Dialog
{
    /// <summary>
    /// IDialogBase interface
    /// </summary>
    public interface IDialogBase
    {
        /// <summary>
        /// Occurs when an item is selected.
        /// </summary>
        event EventHandler<EventArgs> ItemSelected;

        /// <summary>
        /// True means the user confirmed the dialog, and false means it was cancelled or closed.
        /// </summary>
        bool ShowDialog();
    }
}
