/*
 * Checks how property bags and model contracts are gathered from two sources: the compiled types
 * in a DynamicTypeService, and the code model of the project's source file. Compiled results come
 * first, then source-only ones. A type found both ways is listed once. Compiled types join only
 * when the solution's project is App.csproj, as the second call in the first test shows.
 */
using System.Linq;
using MVC4WPF;
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.VisualStudio.Wizards;
using Xunit;
using static Tests.Automation.VisualStudioFakes;

namespace Tests.Automation
{
    /// <summary>
    /// CompiledBag is in both the compiled types and the source file, while CompiledOnlyBag is
    /// compiled only, so together they exercise the clash and the merge.
    /// </summary>
    public class CompiledBag : PropertyBagBase { }
    public class CompiledOnlyBag : PropertyBagBase { }

    public class FinderTests
    {
        /// <summary>
        /// The project's source file: a bag that is compiled too, a bag only in source, a class
        /// that is no bag, and model and view contracts only in source.
        /// </summary>
        static object[] SourceFile()
        {
            // Plain derives from a class that is no bag and must be skipped. ISourceModel reaches
            // IModel only through IBaseModel, and ISourceView is a view contract.
            var bagBase = Class("MVC4WPF", "PropertyBagBase");
            return new object[]
            {
                Class("Tests.Automation", "CompiledBag", bagBase), Class("App", "SourceBag", bagBase), Class("App", "Plain", Class("App", "Other")),
                Interface("App", "ISourceModel", Interface("App", "IBaseModel", Interface("MVC4WPF", "IModel"))), Interface("App", "ISourceView", Interface("MVC4WPF", "IWPFViewPage"))
            };
        }

        static Microsoft.VisualStudio.Shell.Design.DynamicTypeService Types()
        {
            // Among these types, the assertions find only CompiledBag and CompiledOnlyBag as bags
            // and ITestModel as a model contract.
            return TypeService(typeof(PropertyBagBase), typeof(CompiledBag), typeof(CompiledOnlyBag), typeof(ITestModel), typeof(ModelBase), typeof(System.IDisposable));
        }

        [Fact]
        public void CompiledAndSourceBagsMergeAndCompiledWinsAClash()
        {
            var bags = PropertyBagFinder.GetPropertyBags(Solution("App.csproj"), Types(), Project(null, null, SourceFile()));
            // CompiledBag appears once, ahead of the source-only SourceBag.
            Assert.Equal(new[] { "Tests.Automation.CompiledBag", "Tests.Automation.CompiledOnlyBag", "App.SourceBag" }, bags.Select(b => b.FullName));

            // With Other.csproj the compiled types are not used. CompiledOnlyBag drops out, and
            // CompiledBag remains only because the source file declares it.
            var unresolved = PropertyBagFinder.GetPropertyBags(Solution("Other.csproj"), Types(), Project(null, null, SourceFile()));
            Assert.Equal(new[] { "Tests.Automation.CompiledBag", "App.SourceBag" }, unresolved.Select(b => b.FullName));
        }

        [Fact]
        public void LoadPropertyBagsUsesTheServicesOfTheProjectsDte()
        {
            // Here the solution and type service are reached through the project's DTE, not passed
            // in.
            var bags = WizardUtilityMethods.LoadPropertyBags(new MVC4WPFContractWizard(), Project(Solution("App.csproj"), Types(), SourceFile()));
            Assert.Equal(new[] { "CompiledBag", "CompiledOnlyBag", "SourceBag" }, bags.Select(b => b.Name));
        }

        [Fact]
        public void LoadContractsFindsCompiledAndSourceContractsOfTheAskedKind()
        {
            // Compiled contracts carry their Type, and source contracts carry their code model
            // interface instead.
            var contracts = WizardUtilityMethods.LoadContracts(new MVC4WPFModelWizard(), typeof(IModel), Project(Solution("App.csproj"), Types(), SourceFile()));

            Assert.Equal(new[] { "Tests.Automation.ITestModel", "App.ISourceModel" }, contracts.Select(c => c.FullName));
            Assert.True(contracts[0].IsType);
            Assert.Equal(typeof(ITestModel), contracts[0].TypeForContract);
            Assert.False(contracts[1].IsType);
            Assert.Equal("ISourceModel", contracts[1].RawInterface.Name);
        }
    }
}
