/*
 * Runs when a controller item template is added. It reads the controller kind and template
 * settings from the replacements dictionary, fills a ControllerDialog with the project's matching
 * controller, view and model contracts, and shows it. After a confirmed choice it builds the
 * selected view contract, and optionally a controller contract and a model contract. It passes
 * their events, properties and methods through template files and writes the rendered text back
 * into the dictionary under Content keys for the item template to substitute. A cancelled dialog
 * or any template error sets ShouldAddItem to false and stops before later keys are added.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using MVC4WPF;
using MVC4WPF.Automation.VisualStudio.Dialog;
using MVC4WPF.Automation.Wizards;
using Microsoft.VisualStudio.TemplateWizard;
using EnvDTE80;
using EnvDTE;
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.VisualStudio.Data;
#endregion

namespace MVC4WPF.Automation.VisualStudio.Wizards
{
	public class MVC4WPFControllerWizard : MVC4WPFWizardBase
	{
        /// <summary>
        /// Maps the item kind to the controller interface used to filter contracts; any kind other
        /// than WindowController, PageController or UserControlController throws.
        /// </summary>
        private Type LoadControllerContractType(MVCItemType controllerType)
        {
            Type type = null;
            switch (controllerType)
            {
                case MVCItemType.WindowController: // If we are creating a window, only list IWPFControllerWindow contracts.
                    type = typeof(IWPFControllerWindow);
                    break;
                case MVCItemType.PageController: // If we are creating a page, only list IWPFControllerPage contracts.
                    type = typeof(IWPFControllerPage);
                    break;
                case MVCItemType.UserControlController: // If we are creating a user control, only list IWPFControllerUserControl contracts.
                    type = typeof(IWPFControllerUserControl);
                    break;
                default:
                    throw new ApplicationException("The ControllerType was not an expected value");
            }

            return type;
        }
        /// <summary>
        /// Same mapping as the controller helper but to view interfaces, so the two lists for one
        /// kind always pair up. For example, PageController gives IWPFControllerPage and
        /// IWPFViewPage; any other kind throws.
        /// </summary>
        private Type LoadViewContractType(MVCItemType controllerType)
        {
            Type type = null;
            switch (controllerType)
            {
                case MVCItemType.WindowController: // If we are creating a window, only list IWPFViewWindow contracts.
                    type = typeof(IWPFViewWindow);
                    break;
                case MVCItemType.PageController:  // If we are creating a page, only list IWPFViewPage contracts.
                    type = typeof(IWPFViewPage);
                    break;
                case MVCItemType.UserControlController:  // If we are creating a user control, only list IWPFViewUserControl contracts.
                    type = typeof(IWPFViewUserControl);
                    break;
                default:
                    throw new ApplicationException("The ControllerType was not an expected value");
            }

            return type;
        }

		public override void ExecuteWizard(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
		{
			// With no current project the method does nothing: it leaves ShouldAddItem as it was
			// and adds no keys.
			if (CurrentProject != null)
			{
				// Enum.Parse throws if the value is not an MVCItemType name, and the dictionary
				// indexer throws if the key is missing. A kind outside the three controller kinds
				// parses but throws later in the Load helpers.
				MVCItemType controllerType = (MVCItemType)Enum.Parse(typeof(MVCItemType), replacementsDictionary[FormatDictionaryParameterName("ControllerType")]);
                string templateVersion = replacementsDictionary[FormatDictionaryParameterName("TemplateVersion")];
                // Every template path below is this directory, a backslash and a file name read
                // from the dictionary; directory D and name N give D\N.
                string templateDirectory = TemplateManager.GetTemplateFilePath(templateVersion);

				// The dialog is used only through IControllerDialog. Its ViewPropertyBag carries
				// the contract lists in and the user's choices out after ShowDialog returns.
				IControllerDialog dialog = new ControllerDialog();

                // Each list is sorted by Name, then FullName, so contracts with the same short
                // name in different namespaces sit together in a stable order.
                dialog.ViewPropertyBag.AvailableControllerContracts = WizardUtilityMethods.LoadContracts(this, LoadControllerContractType(controllerType), CurrentProject).OrderBy(x => x.Name).ThenBy(x => x.FullName).ToList();
                dialog.ViewPropertyBag.AvailableViewContracts = WizardUtilityMethods.LoadContracts(this, LoadViewContractType(controllerType), CurrentProject).OrderBy(x => x.Name).ThenBy(x => x.FullName).ToList();
                // Computed from the list just assigned; no matching flag is set for view
                // contracts.
                dialog.ViewPropertyBag.ControllerContractsExist = dialog.ViewPropertyBag.AvailableControllerContracts.Count > 0;
				dialog.ViewPropertyBag.ControllerType = controllerType;
                dialog.ViewPropertyBag.DialogTitle = replacementsDictionary[FormatDictionaryParameterName("DialogTitle")];
                dialog.ViewPropertyBag.ItemName = replacementsDictionary[FormatDictionaryParameterName("rootname")];
                dialog.ViewPropertyBag.SelectName = "Create Controller";
                dialog.ViewPropertyBag.AvailableModelContracts = WizardUtilityMethods.LoadContracts(this, typeof(IModel), CurrentProject).OrderBy(x => x.Name).ThenBy(x => x.FullName).ToList();
                dialog.ViewPropertyBag.ModelContractsExist = dialog.ViewPropertyBag.AvailableModelContracts.Count > 0;

                // Cancelling stops here before any key is added, so the item is not created.
                if (!dialog.ShowDialog())
				{
					ShouldAddItem = false;
					return;
				}
                // The view contract is built unconditionally, unlike the controller and model
                // contracts below. Its full name becomes ViewContractName.
                ContractInformation viewInformation = ContractBuilder.BuildContract(dialog.ViewPropertyBag.SelectedViewContract);
                replacementsDictionary.Add(FormatDictionaryParameterName("ViewContractName"), viewInformation.FullName);

                string subscribeToEventTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("SubscribeToEventTemplateName")]);
                string eventHandlerTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("EventHandlerTemplateName")]);
                string releaseEventHandlerTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("ReleaseEventHandlerTemplateName")]);
                List<ContractEvent> viewEvents = viewInformation.Events;
                // All three view templates receive the same event list, and each renders one
                // fragment: subscribe, handler and release.
                TransformResults subscribeToEventResults = WizardUtilityMethods.ExecuteTemplate(this, subscribeToEventTemplate, viewEvents);
                TransformResults eventHandlerResults = WizardUtilityMethods.ExecuteTemplate(this, eventHandlerTemplate, viewEvents);
                TransformResults releaseEventHandlerResults = WizardUtilityMethods.ExecuteTemplate(this, releaseEventHandlerTemplate, viewEvents);
                // All three are rendered before the check. If any reports errors, the user sees
                // one message and none of their output reaches the dictionary.
                if (subscribeToEventResults.TransformErrors.HasErrors || eventHandlerResults.TransformErrors.HasErrors || releaseEventHandlerResults.TransformErrors.HasErrors)
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.TemplateCompileErrors);
                    ShouldAddItem = false;
                    return;
                }

                replacementsDictionary.Add(FormatDictionaryParameterName("SubscribeToEventTemplateContent"), subscribeToEventResults.Transformation);
                replacementsDictionary.Add(FormatDictionaryParameterName("EventHandlerTemplateContent"), eventHandlerResults.Transformation);
                replacementsDictionary.Add(FormatDictionaryParameterName("ReleaseEventHandlerTemplateContent"), releaseEventHandlerResults.Transformation);

                // Defaults for when no controller contract is chosen. The six keys below are added
                // on every path past this point, holding empty strings when unused.
                string subscribeToPropertyChangeTemplateContent = string.Empty;
                string propertyChangedHandlerTemplateContent = string.Empty;
                string methodInvokeTemplateContent = string.Empty;
                string releaseDependencyPropertyTemplateContent = string.Empty;
                string releaseEventHandlerTemplateContent = string.Empty;
                string contractName = string.Empty;
                // The controller contract is optional; without it the defaults above stay empty.
                if (dialog.ViewPropertyBag.ControllerUsesControllerContract)
                {
                    ContractInformation controllerInformation = ContractBuilder.BuildContract(dialog.ViewPropertyBag.SelectedControllerContract);
                    // The leading comma and space let the template append this directly after
                    // another base type. A contract whose full name is A.IFoo gives ", A.IFoo".
                    contractName = string.Format(", {0}", controllerInformation.FullName);


                    List<ContractProperty> controllerProperties = controllerInformation.Properties;
                    // viewEvents is reused to hold the controller contract's events, which feed
                    // the event subscription and release templates below. The view events were
                    // already consumed above.
                    viewEvents = controllerInformation.Events;
                    List<ContractMethod> contractActions = controllerInformation.Methods;

                    string subscribeToPropertyChangeTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("PropertyTemplateName")]);
                    string eventSubscriptionTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("EventTemplateName")]);
                    string methodInvokeTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("MethodTemplateName")]);
                    string releaseDependencyPropertyTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("ReleasePropertyTemplateName")]);
                    string releaseEventTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("ReleaseEventTemplateName")]);
                    
                    // Properties feed both the property-change subscription and the property
                    // release templates, events feed subscription and release, and methods feed
                    // the method-invoke template.
                    TransformResults subscribeToPropertyChangeResults = WizardUtilityMethods.ExecuteTemplate(this, subscribeToPropertyChangeTemplate, controllerProperties);
                    TransformResults eventSubscriptionResults = WizardUtilityMethods.ExecuteTemplate(this, eventSubscriptionTemplate, viewEvents);
                    TransformResults methodInvokeResults = WizardUtilityMethods.ExecuteTemplate(this, methodInvokeTemplate, contractActions);
                    TransformResults releaseDependencyPropertyResults = WizardUtilityMethods.ExecuteTemplate(this, releaseDependencyPropertyTemplate, controllerProperties);
                    TransformResults releaseEventResults = WizardUtilityMethods.ExecuteTemplate(this, releaseEventTemplate, viewEvents);

                    // Bail Out if there are errors in any of the templates.
                    if (subscribeToPropertyChangeResults.TransformErrors.HasErrors || eventSubscriptionResults.TransformErrors.HasErrors || methodInvokeResults.TransformErrors.HasErrors || releaseDependencyPropertyResults.TransformErrors.HasErrors || releaseEventResults.TransformErrors.HasErrors)
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.TemplateCompileErrors);
                        ShouldAddItem = false;
                        return;
                    }

                    subscribeToPropertyChangeTemplateContent = subscribeToPropertyChangeResults.Transformation;
                    // The event subscription output is kept in this variable and later written
                    // under EventTemplateContent.
                    propertyChangedHandlerTemplateContent = eventSubscriptionResults.Transformation;
                    methodInvokeTemplateContent = methodInvokeResults.Transformation;
                    releaseDependencyPropertyTemplateContent = releaseDependencyPropertyResults.Transformation;
                    releaseEventHandlerTemplateContent = releaseEventResults.Transformation;
                }
                // Dictionary.Add throws if a key already exists, so each key is added exactly once
                // along every path that reaches it.
                replacementsDictionary.Add(FormatDictionaryParameterName("PropertyTemplateContent"), subscribeToPropertyChangeTemplateContent);
                replacementsDictionary.Add(FormatDictionaryParameterName("EventTemplateContent"), propertyChangedHandlerTemplateContent);
                replacementsDictionary.Add(FormatDictionaryParameterName("MethodTemplateContent"), methodInvokeTemplateContent);
                replacementsDictionary.Add(FormatDictionaryParameterName("ReleasePropertyTemplateContent"), releaseDependencyPropertyTemplateContent);
                replacementsDictionary.Add(FormatDictionaryParameterName("ReleaseEventTemplateContent"), releaseEventHandlerTemplateContent);
                replacementsDictionary.Add(FormatDictionaryParameterName("ControllerContractName"), contractName);

                string controllerModelContractName = string.Empty;
                // Kept as the text "False" or "True" because it is substituted into the generated
                // file.
                string controllerUsesModelContract = "False";
                string controllerModelContractFullName = string.Empty;
                if (dialog.ViewPropertyBag.ControllerUsesModelContract)
                {
                    ContractInformation modelInformation = ContractBuilder.BuildContract(dialog.ViewPropertyBag.SelectedModelContract);
                    // A model whose full name is A.IBar yields ", IWPFControllerModel<A.IBar>", an
                    // extra base type for the generated controller. The bare full name is stored
                    // separately as ModelContractName.
                    controllerModelContractName = string.Format(", {0}<{1}>", "IWPFControllerModel", modelInformation.FullName);
                    controllerUsesModelContract = "True";
                    controllerModelContractFullName = modelInformation.FullName;
                    // viewEvents is reused again, now for the model's events, which drive the
                    // three model-event templates.
                    viewEvents = modelInformation.Events;


                    string subscribeToModelEventTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("SubscribeToModelEventTemplateName")]);
                    string modelEventHandlerTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("ModelEventHandlerTemplateName")]);
                    string releaseModelEventHandlerTemplate = string.Format(@"{0}\{1}", templateDirectory, replacementsDictionary[FormatDictionaryParameterName("ReleaseModelEventHandlerTemplateName")]);
                    TransformResults subscribeToModelEventResults = WizardUtilityMethods.ExecuteTemplate(this, subscribeToModelEventTemplate, viewEvents);
                    TransformResults modelEventHandlerResults = WizardUtilityMethods.ExecuteTemplate(this, modelEventHandlerTemplate, viewEvents);
                    TransformResults releaseModelEventHandlerResults = WizardUtilityMethods.ExecuteTemplate(this, releaseModelEventHandlerTemplate, viewEvents);
                    if (subscribeToModelEventResults.TransformErrors.HasErrors || modelEventHandlerResults.TransformErrors.HasErrors || releaseModelEventHandlerResults.TransformErrors.HasErrors)
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.TemplateCompileErrors);
                        ShouldAddItem = false;
                        return;
                    }
                    // These three keys are added only when a model contract is chosen, unlike the
                    // three keys after this block, which are always added.
                    replacementsDictionary.Add(FormatDictionaryParameterName("SubscribeToModelEventTemplateContent"), subscribeToModelEventResults.Transformation);
                    replacementsDictionary.Add(FormatDictionaryParameterName("ModelEventHandlerTemplateContent"), modelEventHandlerResults.Transformation);
                    replacementsDictionary.Add(FormatDictionaryParameterName("ReleaseModelEventHandlerTemplateContent"), releaseModelEventHandlerResults.Transformation);
                }

                replacementsDictionary.Add(FormatDictionaryParameterName("ControllerModelContractName"), controllerModelContractName);
				replacementsDictionary.Add(FormatDictionaryParameterName("ControllerUsesModelContract"), controllerUsesModelContract);
				replacementsDictionary.Add(FormatDictionaryParameterName("ModelContractName"), controllerModelContractFullName);
			}
		}
	}
}
