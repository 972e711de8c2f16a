/*
 * Holds the state a contract dialog binds to: the kind of item, whether property bags exist,
 * whether one is used, the chosen bag and the list to choose from. Each setter wraps its
 * assignment in the base class's PropertyChanging and PropertyChanged calls, passing the matching
 * name constant. Both notifications fire even when the new value equals the old one.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MVC4WPF.Automation.Dialog;
using MVC4WPF.Automation.Data;
namespace MVC4WPF.Automation.VisualStudio.Dialog
{
	public class ContractDialogPropertyBag : DialogBasePropertyBag
	{
		/// <summary>
		/// The change notifications pass exactly these strings as property names, so handlers that
		/// compare names should use the constants rather than retyped literals.
		/// </summary>
		public const string PropertyNameContractType = "ContractType";
		public const string PropertyNamePropertyBagsExist = "PropertyBagsExist";
		public const string PropertyNameContractUsesPropertyBag = "ContractUsesPropertyBag";
		public const string PropertyNameSelectedPropertyBag = "SelectedPropertyBag";
		public const string PropertyNameAvaliablePropertyBags = "AvaliablePropertyBags";
#region Private Properties
		private MVCItemType _contractType;
		private bool _propertyBagsExist = false;
		private bool _contractUsesPropertyBag = false;
		private PropertyBagDefinition _selectedPropertyBag = null;
		/// <summary>
		/// The list starts null rather than empty, so readers must test for null before counting or
		/// enumerating it.
		/// </summary>
		private List<PropertyBagDefinition> _avaliablePropertyBags = null;
#endregion
#region Public Properties
		public MVCItemType ContractType { get { return _contractType; } set { OnPropertyChanging(PropertyNameContractType); _contractType = value; OnPropertyChanged(PropertyNameContractType); } }
		public bool PropertyBagsExist { get { return _propertyBagsExist; } set { OnPropertyChanging(PropertyNamePropertyBagsExist); _propertyBagsExist = value; OnPropertyChanged(PropertyNamePropertyBagsExist); } }
		public bool ContractUsesPropertyBag { get { return _contractUsesPropertyBag; } set { OnPropertyChanging(PropertyNameContractUsesPropertyBag); _contractUsesPropertyBag = value; OnPropertyChanged(PropertyNameContractUsesPropertyBag); } }
		public PropertyBagDefinition SelectedPropertyBag { get { return _selectedPropertyBag; } set { OnPropertyChanging(PropertyNameSelectedPropertyBag); _selectedPropertyBag = value; OnPropertyChanged(PropertyNameSelectedPropertyBag); } }
		public List<PropertyBagDefinition> AvaliablePropertyBags { get { return _avaliablePropertyBags; } set { OnPropertyChanging(PropertyNameAvaliablePropertyBags); _avaliablePropertyBags = value; OnPropertyChanged(PropertyNameAvaliablePropertyBags); } }
#endregion
	}
}
