/*
 * Serializable record of a controller's name, namespace and supported view type, plus the contract
 * information for both its view and its controller.
 */
using System;

namespace MVC4WPF.Automation.Data
{
    [Serializable]        
    public class ControllerDefinition
    {
        public String Name { get; set; }
        public String Namespace { get; set; }
        public ViewTypes SupportingViewType { get; set; }
        public ContractInformation ViewContract { get; set; }
        public ContractInformation ControllerContract { get; set; }
    }
}
