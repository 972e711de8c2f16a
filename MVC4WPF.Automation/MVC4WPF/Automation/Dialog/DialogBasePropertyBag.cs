/*
 * Abstract property bag holding what a dialog shows: its title, its image, and the labels for the
 * item, cancel and select choices. Each setter raises the base class's changing notification with
 * the matching name constant, stores the value, and then raises the changed notification. Because
 * of that order, a listener can read the old value on the first notification and the new one on
 * the second.
 */
using System;
using System.Windows.Controls;

namespace MVC4WPF.Automation.Dialog
{
    public abstract class DialogBasePropertyBag : PropertyBagBase
    {
        /// <summary>
        /// These are the names passed to the change notifications, so listeners can compare against
        /// these constants instead of literal strings.
        /// </summary>
        public const String PropertyNameDialogTitle = "DialogTitle";
        public const String PropertyNameDialogImage = "DialogImage";
        public const String PropertyNameItemName = "ItemName";
        public const String PropertyNameCancelName = "CancelName";
        public const String PropertyNameSelectName = "SelectName";

        private String _dialogTitle;
        private Image _dialogImage;
        private String _itemName;
        private String _cancelName;
        private String _selectName;

        /// <summary>
        /// Protected so that only derived bags can construct it.
        /// </summary>
        protected DialogBasePropertyBag()
        {
        }

        #region Properties

        public String DialogTitle
        {
            get
            {
                return _dialogTitle;
            }
            set
            {
                // There is no equality check, so assigning the same value still raises both
                // notifications.
                OnPropertyChanging(PropertyNameDialogTitle);
                _dialogTitle = value;
                OnPropertyChanged(PropertyNameDialogTitle);
            }
        }

        public Image DialogImage
        {
            get
            {
                return _dialogImage;
            }
            set
            {
                OnPropertyChanging(PropertyNameDialogImage);
                _dialogImage = value;
                OnPropertyChanged(PropertyNameDialogImage);
            }
        }

        public String ItemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                OnPropertyChanging(PropertyNameItemName);
                _itemName = value;
                OnPropertyChanged(PropertyNameItemName);
            }
        }

        public String CancelName
        {
            get
            {
                return _cancelName;
            }
            set
            {
                OnPropertyChanging(PropertyNameCancelName);
                _cancelName = value;
                OnPropertyChanged(PropertyNameCancelName);
            }
        }

        public String SelectName
        {
            get
            {
                return _selectName;
            }
            set
            {
                OnPropertyChanging(PropertyNameSelectName);
                _selectName = value;
                OnPropertyChanged(PropertyNameSelectName);
            }
        }

        #endregion
    }
}
