/*
 * Serializable settings for one view: name, namespace, MVCItemType, contract information, two
 * base-class strings and a control type name.
 */
using System;

namespace MVC4WPF.Automation.Data
{
	[Serializable]
	public class ViewDefinition
	{
		public string Name { get; set; }
		public string Namespace { get; set; }
		public MVCItemType ViewType { get; set; }
		public ContractInformation ContractInformation { get; set; }
		public string ViewBaseClass { get; set; }
		public string ViewBaseClassName { get; set; }
		public string ControlTypeName { get; set; }
	}
}
