using System;
using System.CodeDom.Compiler;

namespace MVC4WPF.Automation.VisualStudio.Data
{
    /// <summary>
    /// The outcome of running a T4 template: its errors and the text it wrote.
    /// </summary>
    public class TransformResults
    {
        public CompilerErrorCollection TransformErrors { get; set; }
        public String Transformation { get; set; }
    }
}
