/*
 * Names shared by the automation code: file-name suffixes per item kind, the property-bag base
 * type, and the property-bag and controller-model interface names.
 */
namespace MVC4WPF.Automation.Data
{
    public static class MVC4WPFConstants
    {
        #region Constants (12)

        public const string ViewXamlNameSuffix = "xaml";
        public const string ViewXamlClassNameSuffix = "xaml.cs";
        /// <summary>
        /// This value also ends with the view-class suffix, so a suffix match must test this longer
        /// form first; likewise, contract.cs ends with cs.
        /// </summary>
        public const string ViewContractClassNameSuffix = "contract.xaml.cs";
        public const string ControllerClassNameSuffix = "cs";
        public const string ControllerContractClassNameSuffix = "contract.cs";
        public const string PropertyBagBaseName = "PropertyBagBase";
        public const string PropertyBagClassNameSuffix = "cs";
        public const string InterfaceNameSuffix = "cs";
        public const string ViewPropertyBagInterfaceName = "IViewPropertyBag";
        public const string ControllerPropertyBagInterfaceName = "IControllerPropertyBag";
        public const string ModelPropertyBagInterfaceName = "IModelPropertyBag";
        public const string ControllerModelContractInterfaceName = "IWPFControllerModel";

        #endregion Constants
    }
}
