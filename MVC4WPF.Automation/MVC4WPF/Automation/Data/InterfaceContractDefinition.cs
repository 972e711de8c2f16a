/*
 * Serializable record of an interface contract's name, kind, base type and namespace, and whether
 * it supports or should create a property bag of the given type.
 */
using System;

namespace MVC4WPF.Automation.Data
{
    [Serializable]
    public class InterfaceContractDefinition
    {
        public String ContractName { get; set; }
        public MVCItemType ContractType { get; set; }
        public String BaseContractType { get; set; }
        public String Namespace { get; set; }
        public Boolean SupportsPropertyBag { get; set; }
        public Boolean CreatePropertyBag { get; set; }
        public PropertyBagDefinition PropertyBagType { get; set; }
    }
}
