using System;

namespace MVC4WPF.Automation.Data
{
    /// <summary>
    /// Serializable description of a property bag class found in a project.
    /// </summary>
    [Serializable]
    public class PropertyBagDefinition
    {
        public String Name { get; set; }
        public String Namespace { get; set; }
        public String FullName { get; set; }
    }
}
