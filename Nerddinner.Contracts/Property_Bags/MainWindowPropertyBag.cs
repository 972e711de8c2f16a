/*
 * Holds the two FrameworkElements the main window hosts; each setter raises changing before and
 * changed after storing the element, so the window can swap panels.
 */
using System.Windows;
using MVC4WPF;

namespace Nerddinner.Contracts.Property_Bags
{
    /// <summary>
    /// The panels the main window shows.
    /// </summary>
    public class MainWindowPropertyBag : PropertyBagBase
    {
        /// <summary>
        /// Both stay null until a panel is assigned.
        /// </summary>
        private FrameworkElement _accountControl;
        private FrameworkElement _dinnerControl;

        public FrameworkElement AccountControl { get { return _accountControl; } set { OnPropertyChanging("AccountControl"); _accountControl = value; OnPropertyChanged("AccountControl"); } }
        public FrameworkElement DinnerControl { get { return _dinnerControl; } set { OnPropertyChanging("DinnerControl"); _dinnerControl = value; OnPropertyChanged("DinnerControl"); } }
    }
}
