using System.Collections.Generic;
using MVC4WPF.Automation.Dialog;
using MVC4WPF.Automation.Data;
namespace MVC4WPF.Automation.VisualStudio.Dialog
{
	/// <summary>
	/// Bindable state for the view dialog; each setter raises PropertyChanging before the store
	/// and PropertyChanged after, using the name constants below.
	/// </summary>
	public class ViewDialogPropertyBag : DialogBasePropertyBag
	{
		public const string PropertyNameAvaliableContracts = "AvaliableContracts";
		public const string PropertyNameSelectedContract = "SelectedContract";
#region Private Properties
		private List<ContractType> _avaliableContracts = null;
		private ContractType _selectedContract = null;
#endregion
#region Public Properties
		public List<ContractType> AvaliableContracts { get { return _avaliableContracts; } set { OnPropertyChanging(PropertyNameAvaliableContracts); _avaliableContracts = value; OnPropertyChanged(PropertyNameAvaliableContracts); } }
		public ContractType SelectedContract { get { return _selectedContract; } set { OnPropertyChanging(PropertyNameSelectedContract); _selectedContract = value; OnPropertyChanged(PropertyNameSelectedContract); } }
#endregion
	}
}
