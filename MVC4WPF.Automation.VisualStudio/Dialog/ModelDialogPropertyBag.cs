using System.Collections.Generic;
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.Dialog;

namespace MVC4WPF.Automation.VisualStudio.Dialog
{
    /// <summary>
    /// Model representing the view properity bag store for the model dialog[standard dialog]
    /// </summary>
    public class ModelDialogPropertyBag : DialogBasePropertyBag
    {
        /// <summary>
        /// Backing collection of available model contracts <see cref="AvailableModelContracts"/>
        /// </summary>
        private List<ContractType> _availableModelContract;
        /// <summary>
        /// Backing reference to contract to use as the Model <see cref="SelectedModelContract"/>
        /// </summary>
        private ContractType _modelContract;

        /// <summary>
        /// Gets or sets the available model contracts.
        /// </summary>
        /// <value>
        /// The available model contracts.
        /// </value>
        public List<ContractType> AvailableModelContracts
        {
            // Returns the list reference as stored, so changes to its items do not raise change
            // notifications; only assigning a new list does.
            get { return _availableModelContract; }
            set
            {
                // Changing is raised before the field is written and Changed after, so listeners
                // see the old value first and then the new one.
                OnPropertyChanging("AvailableModelContracts");
                _availableModelContract = value;
                OnPropertyChanged("AvailableModelContracts");
            }
        }


        /// <summary>
        /// Gets or sets the selected model contract.
        /// </summary>
        /// <value>
        /// The selected model contract.
        /// </value>
        public ContractType SelectedModelContract
        {
            get { return _modelContract; }
            set
            {
                // Raised even when the same contract is assigned again, since the setter does not
                // compare the old and new values.
                OnPropertyChanging("SelectedModelContract");
                _modelContract = value;
                OnPropertyChanged("SelectedModelContract");
            }
        }
    }
}
