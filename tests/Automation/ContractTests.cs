using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using MVC4WPF;
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.VisualStudio.Wizards;
using Xunit;

namespace Tests.Automation
{
    public interface ITestModel : IModel, IModelPropertyBag<CompiledBag>
    {
        string Title { get; set; }
        event EventHandler<CancelEventArgs> Saving;
        int Count(ref int total, out string text);
    }

    public class ContractTests
    {
        static readonly ContractInformation Contract = ContractBuilder.BuildContract(new ContractType { IsType = true, TypeForContract = typeof(ITestModel) });

        [Fact]
        public void BuildContractKeepsTheContractsOwnMembersOnly()
        {
            Assert.Equal("Tests.Automation.ITestModel", Contract.FullName);
            Assert.Equal(new[] { "public String Title", "public Tests.Automation.CompiledBag ModelPropertyBag" }, Contract.Properties.Select(p => p.Signature).OrderBy(s => s));

            var saving = Assert.Single(Contract.Events);
            Assert.Equal("EventHandler<System.ComponentModel.CancelEventArgs>", saving.TypeName);
            Assert.Equal("protected void RaiseEventSaving( Object sender, System.ComponentModel.CancelEventArgs e )", saving.RaiseSignature);
            Assert.Equal("sender, e", saving.Arguments);

            Assert.Equal("public virtual Int32 Count( ref Int32 total, out String text )", Assert.Single(Contract.Methods).Signature);
        }

        static string Run(string template, object data)
        {
            var result = WizardUtilityMethods.ExecuteTemplate(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", template), data);
            Assert.False(result.TransformErrors.HasErrors);
            return result.Transformation;
        }

        [Fact]
        public void ShippedTemplatesWriteAWorkingImplementationOfTheContract()
        {
            string source = "using System; namespace Generated { public class TestModel : MVC4WPF.ModelBase, Tests.Automation.ITestModel {\n"
                + Run("Property.tt", Contract.Properties) + Run("Event.tt", Contract.Events) + Run("Method.tt", Contract.Methods)
                + "public void Release() {\n" + Run("ReleaseProperty.tt", Contract.Properties) + Run("ReleaseEvent.tt", Contract.Events) + "} } }";
            var options = new CompilerParameters(new[] { "System.dll", typeof(ModelBase).Assembly.Location, typeof(ITestModel).Assembly.Location }) { GenerateInMemory = true };
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            Assert.False(compiled.Errors.HasErrors, source);

            dynamic model = Activator.CreateInstance(compiled.CompiledAssembly.GetType("Generated.TestModel"));
            var seen = "";
            ((INotifyPropertyChanged)model).PropertyChanged += (s, e) => seen += e.PropertyName;
            ((ITestModel)model).Saving += (s, e) => seen += "+Saving";
            ((ITestModel)model).Title = "x";
            compiled.CompiledAssembly.GetType("Generated.TestModel").GetMethod("RaiseEventSaving", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(model, new object[] { model, new CancelEventArgs() });
            model.Release();
            Assert.Equal("Title+Saving", seen);
            Assert.Null(((ITestModel)model).Title);
        }

        [Fact]
        public void ABrokenOrMissingTemplateGivesErrorsNotAnException()
        {
            string broken = Path.GetTempFileName();
            File.WriteAllText(broken, "<#@ template language=\"C#\" #><# int x = \"text\"; #>");
            try
            {
                Assert.True(WizardUtilityMethods.ExecuteTemplate(null, broken, Contract.Properties).TransformErrors.HasErrors);
                Assert.True(WizardUtilityMethods.ExecuteTemplate(null, broken + ".missing", Contract.Properties).TransformErrors.HasErrors);
            }
            finally
            {
                File.Delete(broken);
            }
        }
    }
}
