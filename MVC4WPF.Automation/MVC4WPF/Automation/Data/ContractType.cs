/*
 * Serializable record of one contract: name, namespace and full name as separate strings, a type
 * flag, a reflected Type and an EnvDTE CodeInterface.
 */
using System;
using System.Runtime.Versioning;
using EnvDTE;

namespace MVC4WPF.Automation.Data
{
	[Serializable]
	public class ContractType
	{ 
		public string Name { get; set; }
		public string Namespace { get; set; }
		public string FullName { get; set; }
		public bool IsType { get; set; }
		public Type TypeForContract { get; set; }
		public CodeInterface RawInterface { get; set; }
	}
}
