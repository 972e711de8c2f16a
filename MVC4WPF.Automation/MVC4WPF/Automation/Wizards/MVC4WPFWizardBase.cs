/*
 * Base class for Visual Studio template wizards. RunStarted records the first active solution
 * project from the automation object and then hands off to the abstract ExecuteWizard, so
 * subclasses find CurrentProject already set. The remaining IWizard callbacks are empty hooks.
 * ShouldAddProjectItem answers every file with the single ShouldAddItem flag, which starts true.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;

namespace MVC4WPF.Automation.Wizards
{
    public abstract class MVC4WPFWizardBase : IWizard
    {
        public EnvDTE.Project CurrentProject { get; set; }


        #region IWizard Members

        public bool ShouldAddItem { get; set; }

        public MVC4WPFWizardBase()
        {
            this.ShouldAddItem = true;
        }

        /// <summary>
        /// Wraps a name in dollar signs to form a template replacement key, so "rootnamespace"
        /// becomes "$rootnamespace$".
        /// </summary>
        public String FormatDictionaryParameterName(String parameterName)
        {
            return String.Format("{0}{1}{0}", "$", parameterName);
        }

        public virtual void BeforeOpeningFile(EnvDTE.ProjectItem projectItem)
        {
        }

        public virtual void ProjectFinishedGenerating(EnvDTE.Project project)
        {
        }

        public virtual void ProjectItemFinishedGenerating(EnvDTE.ProjectItem projectItem)
        {
        }

        public virtual void RunFinished()
        {
        }

        public virtual void RunStarted(object automationObject, System.Collections.Generic.Dictionary<string, string> replacementsDictionary, Microsoft.VisualStudio.TemplateWizard.WizardRunKind runKind, object[] customParams)
        {
            EnvDTE._DTE dte = automationObject as EnvDTE._DTE;
            if (dte != null)
            {
                // If the automation object is not a DTE or no project is active, CurrentProject
                // keeps its previous value, which may be null.
                Object[] projects = dte.ActiveSolutionProjects as Object[];
                if (projects != null && projects.Length > 0)
                {
                    // When several projects are active, only the first is used.
                    this.CurrentProject = projects[0] as EnvDTE.Project;
                }
            }

            ExecuteWizard(automationObject, replacementsDictionary, runKind, customParams);
        }

        /// <summary>
        /// This is the real wizard implementation.  Child classes need to implement this
        /// instead of the IWizard RunStarted so that the current project is captured first.
        /// </summary>
        public abstract void ExecuteWizard(Object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);
      

        public virtual bool ShouldAddProjectItem(string filePath)
        {
            return this.ShouldAddItem;
        }

        #endregion
    }
}
