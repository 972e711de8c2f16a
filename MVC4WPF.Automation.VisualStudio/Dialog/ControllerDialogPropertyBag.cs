/*
 * Holds the controller dialog's state in plain fields behind properties whose setters call
 * OnPropertyChanging and OnPropertyChanged, inherited from DialogBasePropertyBag. No property is
 * derived from another. The Exists flags, the Uses flags and the selected contracts are each set
 * on their own, and nothing here checks that a selected contract is one of the available ones.
 * Callers therefore keep these values consistent with each other.
 */
using System.Collections.Generic;
using MVC4WPF.Automation.Dialog;
using MVC4WPF.Automation.Data;
namespace MVC4WPF.Automation.VisualStudio.Dialog
{
	/// <summary>
	/// Bindable state for the controller dialog: the view, controller and model contracts to
	/// choose from and the choices made; each setter raises PropertyChanging before the store and
	/// PropertyChanged after, using the name constants below.
	/// </summary>
	public class ControllerDialogPropertyBag : DialogBasePropertyBag
	{
		/// <summary>
		/// Each string equals its property's name. Renaming a property without changing its
		/// constant makes notifications carry a name no binding of that property listens for.
		/// </summary>
		public const string PropertyNameControllerType = "ControllerType";
		public const string PropertyNameAvailableViewContracts = "AvailableViewContracts";
		public const string PropertyNameAvailableControllerContracts = "AvailableControllerContracts";
		public const string PropertyNameAvailableModelContracts = "AvailableModelContracts";
		public const string PropertyNameControllerContractsExist = "ControllerContractsExist";
		public const string PropertyNameModelContractsExist = "ModelContractsExist";
		public const string PropertyNameSelectedViewContract = "SelectedViewContract";
		public const string PropertyNameSelectedControllerContract = "SelectedControllerContract";
		public const string PropertyNameSelectedModelContract = "SelectedModelContract";
		public const string PropertyNameControllerUsesControllerContract = "ControllerUsesControllerContract";
		public const string PropertyNameControllerUsesModelContract = "ControllerUsesModelContract";
#region Private Properties
		private MVCItemType _controllerType;
		/// <summary>
		/// The lists start as null, not empty, so anything reading them before they are assigned
		/// gets null.
		/// </summary>
		private List<ContractType> _availableViewContracts = null;
		private List<ContractType> _availableControllerContracts = null;
		private List<ContractType> _availableModelContracts = null;
		/// <summary>
		/// These flags start false until a caller sets them; they are not computed from the lists.
		/// </summary>
		private bool _controllerContractsExist = false;
		private bool _modelContractsExist = false;
		/// <summary>
		/// Selections stay null until one is chosen or assigned.
		/// </summary>
		private ContractType _selectedViewContract = null;
		private ContractType _selectedControllerContract = null;
		private ContractType _selectedModelContract = null;
		private bool _controllerUsesControllerContract = false;
		private bool _controllerUsesModelContract = false;
#endregion
#region Public Properties
		/// <summary>
		/// The setters do not compare the old and new values, so assigning the same value still
		/// raises both events.
		/// </summary>
		public MVCItemType ControllerType { get { return _controllerType; } set { OnPropertyChanging(PropertyNameControllerType); _controllerType = value; OnPropertyChanged(PropertyNameControllerType); } }
		/// <summary>
		/// The setter stores the caller's list reference. Adding to or removing from that list
		/// afterwards raises no notification; only assigning a list does.
		/// </summary>
		public List<ContractType> AvailableViewContracts { get { return _availableViewContracts; } set { OnPropertyChanging(PropertyNameAvailableViewContracts); _availableViewContracts = value; OnPropertyChanged(PropertyNameAvailableViewContracts); } }
		public List<ContractType> AvailableControllerContracts { get { return _availableControllerContracts; } set { OnPropertyChanging(PropertyNameAvailableControllerContracts); _availableControllerContracts = value; OnPropertyChanged(PropertyNameAvailableControllerContracts); } }
		public List<ContractType> AvailableModelContracts { get { return _availableModelContracts; } set { OnPropertyChanging(PropertyNameAvailableModelContracts); _availableModelContracts = value; OnPropertyChanged(PropertyNameAvailableModelContracts); } }
		public bool ControllerContractsExist { get { return _controllerContractsExist; } set { OnPropertyChanging(PropertyNameControllerContractsExist); _controllerContractsExist = value; OnPropertyChanged(PropertyNameControllerContractsExist); } }
		public bool ModelContractsExist { get { return _modelContractsExist; } set { OnPropertyChanging(PropertyNameModelContractsExist); _modelContractsExist = value; OnPropertyChanged(PropertyNameModelContractsExist); } }
		public ContractType SelectedViewContract { get { return _selectedViewContract; } set { OnPropertyChanging(PropertyNameSelectedViewContract); _selectedViewContract = value; OnPropertyChanged(PropertyNameSelectedViewContract); } }
		public ContractType SelectedControllerContract { get { return _selectedControllerContract; } set { OnPropertyChanging(PropertyNameSelectedControllerContract); _selectedControllerContract = value; OnPropertyChanged(PropertyNameSelectedControllerContract); } }
		public ContractType SelectedModelContract { get { return _selectedModelContract; } set { OnPropertyChanging(PropertyNameSelectedModelContract); _selectedModelContract = value; OnPropertyChanged(PropertyNameSelectedModelContract); } }
		/// <summary>
		/// The Uses flags do not clear or require the matching Selected contract; a flag can be
		/// true while its selection is null.
		/// </summary>
		public bool ControllerUsesControllerContract { get { return _controllerUsesControllerContract; } set { OnPropertyChanging(PropertyNameControllerUsesControllerContract); _controllerUsesControllerContract = value; OnPropertyChanged(PropertyNameControllerUsesControllerContract); } }
		public bool ControllerUsesModelContract { get { return _controllerUsesModelContract; } set { OnPropertyChanging(PropertyNameControllerUsesModelContract); _controllerUsesModelContract = value; OnPropertyChanged(PropertyNameControllerUsesModelContract); } }
#endregion
	}
}
