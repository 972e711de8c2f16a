/*
 * Checks that ContractBuilder builds the same contract description from two sources: a compiled
 * interface read by reflection, and a code model interface assembled from Moq mocks of EnvDTE
 * elements. The contract built from ITestModel is one static value shared by three tests. One test
 * feeds its properties, events and methods through the shipped T4 templates with
 * WizardUtilityMethods.ExecuteTemplate. It compiles the combined output in memory and drives the
 * resulting model to prove the code works. A last test confirms that a failing or absent template
 * is reported through TransformErrors.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.CSharp;
using MVC4WPF;
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.VisualStudio.Wizards;
using Moq;
using Xunit;

namespace Tests.Automation
{
    /// <summary>
    /// Inherits IModel and a property bag contract closed over CompiledBag, next to its own
    /// property, an event with generic event args, and a method with ref and out parameters.
    /// </summary>
    public interface ITestModel : IModel, IModelPropertyBag<CompiledBag>
    {
        string Title { get; set; }
        event EventHandler<CancelEventArgs> Saving;
        int Count(ref int total, out string text);
    }

    public class ContractTests
    {
        /// <summary>
        /// Built once by reflection. Every test that uses Contract sees this same description.
        /// </summary>
        static readonly ContractInformation Contract = ContractBuilder.BuildContract(new ContractType { IsType = true, TypeForContract = typeof(ITestModel) });

        [Fact]
        public void BuildContractKeepsTheContractsOwnMembersOnly()
        {
            Assert.Equal("Tests.Automation.ITestModel", Contract.FullName);
            // Sorted before comparing, so reflection's member order doesn't matter. IModel's own
            // members are absent, and the bag property takes the closed type CompiledBag.
            Assert.Equal(new[] { "public String Title", "public Tests.Automation.CompiledBag ModelPropertyBag" }, Contract.Properties.Select(p => p.Signature).OrderBy(s => s));

            var saving = Assert.Single(Contract.Events);
            Assert.Equal("EventHandler<System.ComponentModel.CancelEventArgs>", saving.TypeName);
            // The generic EventHandler is expanded into a sender plus the event args type, and
            // those two names make up Arguments.
            Assert.Equal("protected void RaiseEventSaving( Object sender, System.ComponentModel.CancelEventArgs e )", saving.RaiseSignature);
            Assert.Equal("sender, e", saving.Arguments);

            // Methods come out virtual with ref and out kept, and reflection gives short System
            // names such as Int32.
            Assert.Equal("public virtual Int32 Count( ref Int32 total, out String text )", Assert.Single(Contract.Methods).Signature);
        }

        /// <summary>
        /// Splits the name at its last dot: "App.ISourceModel" gives namespace "App" and name
        /// "ISourceModel". Mock.Get then attaches the members to the returned interface.
        /// </summary>
        static CodeInterface Source(string fullName, params object[] members)
        {
            var contract = VisualStudioFakes.Interface(fullName.Substring(0, fullName.LastIndexOf('.')), fullName.Substring(fullName.LastIndexOf('.') + 1));
            Mock.Get(contract).Setup(i => i.Members).Returns(VisualStudioFakes.Elements(members));
            return contract;
        }

        /// <summary>
        /// Name and Type live on the base CodeParameter, so they are set up through As;
        /// ParameterKind on CodeParameter2 marks ref or out.
        /// </summary>
        static CodeParameter2 Parameter(string name, string type, vsCMParameterKind kind)
        {
            var parameter = new Mock<CodeParameter2>();
            parameter.Setup(p => p.ParameterKind).Returns(kind);
            parameter.As<CodeParameter>().Setup(p => p.Name).Returns(name);
            parameter.As<CodeParameter>().Setup(p => p.Type.AsFullName).Returns(type);
            return parameter.Object;
        }

        [Fact]
        public void BuildContractFromSourceReadsTheCodeModel()
        {
            var title = new Mock<CodeProperty>();
            title.Setup(p => p.Name).Returns("Title");
            title.Setup(p => p.Type.AsFullName).Returns("System.String");
            var bag = new Mock<CodeProperty>();
            bag.Setup(p => p.Name).Returns("ModelPropertyBag");
            // The bag contract declares its property with type "T". The builder must replace it
            // with the type argument App.Bag taken from the base interface's name.
            bag.Setup(p => p.Type.AsFullName).Returns("T");
            var saving = new Mock<CodeEvent>();
            saving.Setup(e => e.Name).Returns("Saving");
            saving.Setup(e => e.Type.AsFullName).Returns("System.EventHandler<System.ComponentModel.CancelEventArgs>");
            var closing = new Mock<CodeEvent>();
            closing.Setup(e => e.Name).Returns("Closing");
            // A non-generic CancelEventHandler delegate. The expected raise signature still takes
            // the sender and CancelEventArgs form, like Saving.
            closing.Setup(e => e.Type.AsFullName).Returns("System.ComponentModel.CancelEventHandler");
            var count = new Mock<CodeFunction>();
            count.Setup(f => f.Name).Returns("Count");
            count.Setup(f => f.Type.AsFullName).Returns("System.Int32");
            count.Setup(f => f.Parameters).Returns(VisualStudioFakes.Elements(
                Parameter("total", "System.Int32", vsCMParameterKind.vsCMParameterKindRef), Parameter("text", "System.String", vsCMParameterKind.vsCMParameterKindOut)));

            // IModel's members are written by ModelBase and stay out; the generic bag contract's property takes its type argument.
            var contract = Source("App.ISourceModel", title.Object, saving.Object, closing.Object, count.Object);
            // The IModel base carries one function. The single-method assertion below proves it is
            // left out.
            Mock.Get(contract).Setup(i => i.Bases).Returns(VisualStudioFakes.Elements(Source("MVC4WPF.IModel", new Mock<CodeFunction>().Object), Source("MVC4WPF.IModelPropertyBag<App.Bag>", bag.Object)));
            var built = ContractBuilder.BuildContract(new ContractType { RawInterface = contract });

            Assert.Equal("App.ISourceModel", built.FullName);
            // Code model types keep their full names (System.String), unlike the short names
            // reflection gave above.
            Assert.Equal(new[] { "public System.String Title", "public App.Bag ModelPropertyBag" }, built.Properties.Select(p => p.Signature));
            Assert.Equal(new[] { "protected void RaiseEventSaving( Object sender, System.ComponentModel.CancelEventArgs e )", "protected void RaiseEventClosing( Object sender, System.ComponentModel.CancelEventArgs e )" },
                         built.Events.Select(e => e.RaiseSignature));
            Assert.Equal("public virtual System.Int32 Count( ref System.Int32 total, out System.String text )", Assert.Single(built.Methods).Signature);
        }

        /// <summary>
        /// Runs a template from the Templates folder beside the test binaries against the given
        /// data. Any transform error fails the test before the text is used.
        /// </summary>
        static string Run(string template, object data)
        {
            var result = WizardUtilityMethods.ExecuteTemplate(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", template), data);
            Assert.False(result.TransformErrors.HasErrors);
            return result.Transformation;
        }

        [Fact]
        public void ShippedTemplatesWriteAWorkingImplementationOfTheContract()
        {
            // Wraps the generated members in a class that derives from ModelBase and implements
            // ITestModel. The release templates form the body of a public Release method.
            string source = "using System; namespace Generated { public class TestModel : MVC4WPF.ModelBase, Tests.Automation.ITestModel {\n"
                + Run("Property.tt", Contract.Properties) + Run("Event.tt", Contract.Events) + Run("Method.tt", Contract.Methods)
                + "public void Release() {\n" + Run("ReleaseProperty.tt", Contract.Properties) + Run("ReleaseEvent.tt", Contract.Events) + "} } }";
            // References System.dll, ModelBase's assembly and this test assembly, which holds
            // ITestModel and CompiledBag.
            var options = new CompilerParameters(new[] { "System.dll", typeof(ModelBase).Assembly.Location, typeof(ITestModel).Assembly.Location }) { GenerateInMemory = true };
            var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            // The generated source is the failure message, so a compile error shows the code that
            // caused it.
            Assert.False(compiled.Errors.HasErrors, source);

            // dynamic lets Release be called, since no interface declares it.
            dynamic model = Activator.CreateInstance(compiled.CompiledAssembly.GetType("Generated.TestModel"));
            var seen = "";
            ((INotifyPropertyChanged)model).PropertyChanged += (s, e) => seen += e.PropertyName;
            ((ITestModel)model).Saving += (s, e) => seen += "+Saving";
            ((ITestModel)model).Title = "x";
            // RaiseEventSaving is protected, so it is reached through reflection with NonPublic
            // and Instance flags.
            compiled.CompiledAssembly.GetType("Generated.TestModel").GetMethod("RaiseEventSaving", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(model, new object[] { model, new CancelEventArgs() });
            model.Release();
            // Setting Title adds "Title" and raising the event adds "+Saving". Release clears
            // Title without adding a further entry to seen.
            Assert.Equal("Title+Saving", seen);
            Assert.Null(((ITestModel)model).Title);
        }

        [Fact]
        public void ABrokenOrMissingTemplateGivesErrorsNotAnException()
        {
            // The template assigns a string to an int, so its generated code can't compile.
            string broken = Path.GetTempFileName();
            File.WriteAllText(broken, "<#@ template language=\"C#\" #><# int x = \"text\"; #>");
            try
            {
                Assert.True(WizardUtilityMethods.ExecuteTemplate(null, broken, Contract.Properties).TransformErrors.HasErrors);
                // A path that doesn't exist must also come back as errors, not as a thrown
                // exception.
                Assert.True(WizardUtilityMethods.ExecuteTemplate(null, broken + ".missing", Contract.Properties).TransformErrors.HasErrors);
            }
            finally
            {
                // Deleted in finally so the temp file goes away even when an assertion fails.
                File.Delete(broken);
            }
        }
    }
}
