using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using MVC4WPF.Automation.VisualStudio.Dialog;
using MVC4WPF.Automation.VisualStudio.Properties;
using MVC4WPF.Automation.Wizards;
using MVC4WPF.Automation.Data;

namespace MVC4WPF.Automation.VisualStudio.Wizards
{
    public class MVC4WPFModelWizard : MVC4WPFWizardBase
    {
        /// <summary>
        /// Executes the wizard
        /// </summary>
        /// <param name="automationObject">The automation object being used by the template wizard.
        /// For C#, VB projects this object will be of type EnvDTE.DTE.
        /// </param>
        /// <param name="replacementsDictionary">Contains standard string replacements to be used on the template.</param>
        /// <param name="runKind">A Microsoft.VisualStudio.TemplateWizard.WizardRunKind indicating the wizard run kind.</param>
        /// <param name="customParams">An array of parameters.</param>
        /// <exception cref="System.Exception">Any exception on error, which will abort the wizard and close the dialog box</exception>
        public override void ExecuteWizard(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            // Without a current project there are no contracts to load; the wizard then returns
            // with no dialog shown and adds no template keys.
            if (CurrentProject != null)
            {
                IModelDialog dialog = new Dialog.ModelDialog();

                // Sorted by Name, then by FullName, so contracts with the same short name from
                // different namespaces keep a stable order in the list.
                dialog.ViewPropertyBag.AvailableModelContracts =
                    WizardUtilityMethods.LoadContracts(this, typeof (IModel), CurrentProject)
                                        .OrderBy(x => x.Name)
                                        .ThenBy(x => x.FullName)
                                        .ToList();

                // These indexers throw KeyNotFoundException when the template does not declare the
                // parameter, which aborts the wizard instead of showing a dialog.
                dialog.ViewPropertyBag.DialogTitle = replacementsDictionary[FormatDictionaryParameterName("DialogTitle")];
                dialog.ViewPropertyBag.ItemName = replacementsDictionary[FormatDictionaryParameterName("rootname")];
                dialog.ViewPropertyBag.SelectName = "Create Model";

                // Closing the dialog without confirming sets ShouldAddItem to false, so no item is
                // created and no template runs.
                if (!dialog.ShowDialog())
                {
                    ShouldAddItem = false;
                    return;
                }

                // SelectedModelContract is passed through as the dialog left it after a confirmed
                // close; nothing here checks it for null.
                var contract = ContractBuilder.BuildContract(dialog.ViewPropertyBag.SelectedModelContract);

                // Properties and events each feed two templates, the normal one and its release
                // counterpart, so they are read once and shared.
                var contractProperties = contract.Properties;
                var contractEvents = contract.Events;
                var contractMethods = contract.Methods;

                //add the contract name into the wizard dictionary, so that it can be used on all transformations.
                replacementsDictionary.Add(FormatDictionaryParameterName("ModelContractName"), contract.FullName);

                var templateVersion = replacementsDictionary[FormatDictionaryParameterName("TemplateVersion")];
                // The template version read from the replacements picks the folder; each template
                // name below is joined to it with a backslash, for example folder "T" and name
                // "P.tt" give "T\P.tt".
                var templateFilesPath = TemplateManager.GetTemplateFilePath(templateVersion);

                //build template paths
                var propertyTemplatePath = string.Format("{0}\\{1}", templateFilesPath, replacementsDictionary[FormatDictionaryParameterName("PropertyTemplateName")]);
                var eventTemplatePath = string.Format("{0}\\{1}", templateFilesPath, replacementsDictionary[FormatDictionaryParameterName("EventTemplateName")]);
                var methodTemplatePath = string.Format("{0}\\{1}", templateFilesPath, replacementsDictionary[FormatDictionaryParameterName("MethodTemplateName")]);
                var releasePropertyTemplatePath = string.Format("{0}\\{1}", templateFilesPath, replacementsDictionary[FormatDictionaryParameterName("ReleasePropertyTemplateName")]);
                var releaseEventTemplatePath = string.Format("{0}\\{1}", templateFilesPath, replacementsDictionary[FormatDictionaryParameterName("ReleaseEventTemplateName")]);
                //transform the T4 templates

                //templates to be transformed
                var propertyTemplateMod = WizardUtilityMethods.ExecuteTemplate(this, propertyTemplatePath, contractProperties);

                // All five templates run before any error check, so a bad template does not stop
                // the later ones from running.
                var eventTemplateMod = WizardUtilityMethods.ExecuteTemplate(this, eventTemplatePath, contractEvents);

                var methodTemplateMod = WizardUtilityMethods.ExecuteTemplate(this, methodTemplatePath, contractMethods);

                var releasePropertyTempalteMod = WizardUtilityMethods.ExecuteTemplate(this, releasePropertyTemplatePath, contractProperties);

                var releaseEventTemplateMod = WizardUtilityMethods.ExecuteTemplate(this, releaseEventTemplatePath, contractEvents);

                //check to make sure all templates are compiled successfully
                if (propertyTemplateMod.TransformErrors.HasErrors || eventTemplateMod.TransformErrors.HasErrors || methodTemplateMod.TransformErrors.HasErrors || releasePropertyTempalteMod.TransformErrors.HasErrors || releaseEventTemplateMod.TransformErrors.HasErrors)
                {
                    // Only a message from the resource file is shown; the individual transform
                    // errors are not listed to the user.
                    System.Windows.Forms.MessageBox.Show(Resources.TemplateCompileErrors);
                    ShouldAddItem = false;
                    return;
                }
                /*
                 * add basic transformations to the replacement dictionary
                 */
                replacementsDictionary.Add(FormatDictionaryParameterName("PropertyTemplateContent"), propertyTemplateMod.Transformation);
                replacementsDictionary.Add(FormatDictionaryParameterName("EventTemplateContent"), eventTemplateMod.Transformation);
                replacementsDictionary.Add(FormatDictionaryParameterName("MethodTemplateContent"), methodTemplateMod.Transformation);

                replacementsDictionary.Add(FormatDictionaryParameterName("ReleasePropertyTemplateContent"), releasePropertyTempalteMod.Transformation);
                replacementsDictionary.Add(FormatDictionaryParameterName("ReleaseEventTemplateContent"), releaseEventTemplateMod.Transformation);
            }
        }


    }
    
}
