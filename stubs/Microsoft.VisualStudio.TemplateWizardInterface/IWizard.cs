// Stand-in: a plain copy of the shape of Visual Studio's template wizard interface
// (Microsoft.VisualStudio.TemplateWizardInterface), which is not served by NuGet; only IWizard
// and WizardRunKind are here. Wizards for Visual Studio are built against its own assembly instead
// (the property TemplateWizardInterface of MVC4WPF.Automation's project).
using System.Collections.Generic;

namespace Microsoft.VisualStudio.TemplateWizard
{
    /// <summary>
    /// How the template that starts a wizard is run.
    /// </summary>
    public enum WizardRunKind
    {
        AsNewItem = 1,
        AsNewProject = 2,
        AsMultiProject = 3
    }

    /// <summary>
    /// The methods Visual Studio calls on a template wizard.
    /// </summary>
    public interface IWizard
    {
        void BeforeOpeningFile(EnvDTE.ProjectItem projectItem);
        void ProjectFinishedGenerating(EnvDTE.Project project);
        void ProjectItemFinishedGenerating(EnvDTE.ProjectItem projectItem);
        void RunFinished();
        void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);
        bool ShouldAddProjectItem(string filePath);
    }
}
