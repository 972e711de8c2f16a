using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;
using Mono.TextTemplating;
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.VisualStudio.Data;
using MVC4WPF.Automation.Wizards;

namespace MVC4WPF.Automation.VisualStudio.Wizards
{
    /// <summary>
    /// What the wizards ask of Visual Studio and of the T4 engine: the project's property bags and
    /// contracts, and the text a template writes.
    /// </summary>
    public static class WizardUtilityMethods
    {
        /// <summary>
        /// Name under which a template's parameter directive receives the wizard's data.
        /// </summary>
        public const string TemplateDataParameterName = "Data";

        public static List<PropertyBagDefinition> LoadPropertyBags(MVC4WPFWizardBase wizard, Project project)
        {
            return PropertyBagFinder.GetPropertyBags(GetService<IVsSolution>(project, typeof(SVsSolution)), GetService<DynamicTypeService>(project, typeof(DynamicTypeService)), project);
        }

        public static List<ContractType> LoadContracts(MVC4WPFWizardBase wizard, Type contractType, Project project)
        {
            return ContractFinder.GetContracts(GetService<IVsSolution>(project, typeof(SVsSolution)), GetService<DynamicTypeService>(project, typeof(DynamicTypeService)), contractType, project);
        }

        /// <summary>
        /// Runs the template with the data in its "Data" parameter. A template that is missing,
        /// can't be compiled or fails gives errors rather than an exception.
        /// </summary>
        public static TransformResults ExecuteTemplate(MVC4WPFWizardBase wizard, string templatePath, object data)
        {
            var generator = new TemplateGenerator();
            generator.Refs.Add(typeof(ContractInformation).Assembly.Location);
            generator.GetOrCreateSession()[TemplateDataParameterName] = data;

            string transformation = null;
            try
            {
                // The wizards run synchronously inside IWizard.RunStarted.
#pragma warning disable VSTHRD002
                transformation = generator.ProcessTemplateAsync(templatePath, File.ReadAllText(templatePath), templatePath).GetAwaiter().GetResult().Item2;
#pragma warning restore VSTHRD002
            }
            catch (Exception exception)
            {
                generator.Errors.Add(new CompilerError(templatePath, 0, 0, null, exception.Message));
            }

            return new TransformResults { TransformErrors = generator.Errors, Transformation = transformation };
        }

        /// <summary>
        /// A service Visual Studio offers through the project's DTE, which is its service provider.
        /// </summary>
        private static T GetService<T>(Project project, Type serviceType) where T : class
        {
            var provider = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)project.DTE;
            Guid service = serviceType.GUID;
            Guid unknown = VSConstants.IID_IUnknown;
            IntPtr pointer;

            if (provider.QueryService(ref service, ref unknown, out pointer) != VSConstants.S_OK || pointer == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                return Marshal.GetObjectForIUnknown(pointer) as T;
            }
            finally
            {
                Marshal.Release(pointer);
            }
        }
    }
}
