using System;
using System.Collections.Generic;

namespace MVC4WPF.Automation.Data
{
    /// <summary>
    /// Serializable description of a contract: its full name and the members an implementation
    /// of it has to write.
    /// </summary>
    [Serializable]
    public class ContractInformation
    {
        public String FullName { get; set; }
        public List<ContractProperty> Properties { get; set; }
        public List<ContractEvent> Events { get; set; }
        public List<ContractMethod> Methods { get; set; }
    }

    /// <summary>
    /// A contract property: its name, its C# type and its signature, e.g. "public String Name".
    /// </summary>
    [Serializable]
    public class ContractProperty
    {
        public String Name { get; set; }
        public String TypeName { get; set; }
        public String Signature { get; set; }
    }

    /// <summary>
    /// A contract event: its name, its delegate type, the signature of the method that raises it
    /// and the delegate's parameter list and argument names, e.g. "Object sender, EventArgs e" and
    /// "sender, e".
    /// </summary>
    [Serializable]
    public class ContractEvent
    {
        public String Name { get; set; }
        public String TypeName { get; set; }
        public String RaiseSignature { get; set; }
        public String Parameters { get; set; }
        public String Arguments { get; set; }
    }

    /// <summary>
    /// A contract method: its name and the signature of its implementation, e.g.
    /// "public virtual void Run( Int32 count )".
    /// </summary>
    [Serializable]
    public class ContractMethod
    {
        public String Name { get; set; }
        public String Signature { get; set; }
    }
}
