using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TemplateWizard;
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.VisualStudio.Dialog;
using MVC4WPF.Automation.VisualStudio.Properties;
using MVC4WPF.Automation.Wizards;

namespace MVC4WPF.Automation.VisualStudio.Wizards
{
    /// <summary>
    /// Template wizard for view items: the user picks a view contract of the kind named by
    /// $ViewType$, and the templates write its properties, events and methods into the view.
    /// </summary>
    public class MVC4WPFViewWizard : MVC4WPFWizardBase
    {
        /// <summary>
        /// Maps the view kind to the view interface whose contracts are listed; any other kind
        /// throws.
        /// </summary>
        private Type LoadViewContractType(MVCItemType viewType)
        {
            switch (viewType)
            {
                case MVCItemType.ViewWindow:
                    return typeof(IWPFViewWindow);
                case MVCItemType.ViewPage:
                    return typeof(IWPFViewPage);
                case MVCItemType.ViewUserControl:
                    return typeof(IWPFViewUserControl);
                default:
                    throw new ApplicationException("The ViewType was not an expected value");
            }
        }

        public override void ExecuteWizard(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            // Without a current project there are no contracts to load, and no template keys are
            // added.
            if (CurrentProject != null)
            {
                MVCItemType viewType = (MVCItemType)Enum.Parse(typeof(MVCItemType), replacementsDictionary[FormatDictionaryParameterName("ViewType")]);
                IViewDialog dialog = new ViewDialog();

                dialog.ViewPropertyBag.AvaliableContracts = WizardUtilityMethods.LoadContracts(this, LoadViewContractType(viewType), CurrentProject).OrderBy(x => x.Name).ThenBy(x => x.FullName).ToList();
                dialog.ViewPropertyBag.DialogTitle = replacementsDictionary[FormatDictionaryParameterName("DialogTitle")];
                dialog.ViewPropertyBag.ItemName = replacementsDictionary[FormatDictionaryParameterName("rootname")];
                dialog.ViewPropertyBag.SelectName = "Create View";

                if (!dialog.ShowDialog())
                {
                    ShouldAddItem = false;
                    return;
                }

                var contract = ContractBuilder.BuildContract(dialog.ViewPropertyBag.SelectedContract);
                replacementsDictionary.Add(FormatDictionaryParameterName("ViewContractName"), contract.FullName);

                var templateFilesPath = TemplateManager.GetTemplateFilePath(replacementsDictionary[FormatDictionaryParameterName("TemplateVersion")]);

                // Each template part, e.g. "Property", is named by $PropertyTemplateName$ and its
                // text goes into $PropertyTemplateContent$.
                var templateData = new Dictionary<string, object>
                {
                    { "Property", contract.Properties }, { "Event", contract.Events }, { "Method", contract.Methods },
                    { "ReleaseProperty", contract.Properties }, { "ReleaseEvent", contract.Events }
                };
                var results = templateData.ToDictionary(
                    part => part.Key,
                    part => WizardUtilityMethods.ExecuteTemplate(this, string.Format("{0}\\{1}", templateFilesPath, replacementsDictionary[FormatDictionaryParameterName(part.Key + "TemplateName")]), part.Value));

                if (results.Values.Any(result => result.TransformErrors.HasErrors))
                {
                    System.Windows.Forms.MessageBox.Show(Resources.TemplateCompileErrors);
                    ShouldAddItem = false;
                    return;
                }

                foreach (var result in results)
                {
                    replacementsDictionary.Add(FormatDictionaryParameterName(result.Key + "TemplateContent"), result.Value.Transformation);
                }
            }
        }
    }
}
