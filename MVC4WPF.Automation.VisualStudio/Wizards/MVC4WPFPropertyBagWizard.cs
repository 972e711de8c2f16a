/*
 * Item wizard for a property bag class. It shows no dialog and only adds a BaseType replacement of
 * "PropertyBagBase" under the name FormatDictionaryParameterName produces.
 */
using System.Collections.Generic;
using MVC4WPF.Automation.Wizards;
using Microsoft.VisualStudio.TemplateWizard;
using EnvDTE80;
using EnvDTE;
using MVC4WPF.Automation.VisualStudio.Dialog;
using MVC4WPF.Automation.Data;

namespace MVC4WPF.Automation.VisualStudio.Wizards
{
	public class MVC4WPFPropertyBagWizard : MVC4WPFWizardBase
	{
		public override void ExecuteWizard(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
		{
            replacementsDictionary.Add(FormatDictionaryParameterName("BaseType"), "PropertyBagBase");
		}
    }
}
