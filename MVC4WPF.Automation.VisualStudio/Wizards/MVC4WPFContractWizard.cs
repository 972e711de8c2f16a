/*
 * Runs when a contract item template is added. If a current project exists, it fills a contract
 * dialog with the project's property bags, plus the contract type, the title and the item name
 * taken from the template's replacement dictionary, and then shows it. When the dialog is
 * accepted, it writes a PropertyBagInterface replacement that stays empty unless the user chose a
 * property bag, in which case it holds the matching interface clause. When the dialog is
 * cancelled, it sets ShouldAddItem to false.
 */
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.VisualStudio.Dialog;
using MVC4WPF.Automation.Wizards;
using Microsoft.VisualStudio.TemplateWizard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
namespace MVC4WPF.Automation.VisualStudio.Wizards
{
	public class MVC4WPFContractWizard : MVC4WPFWizardBase
	{
		public override void ExecuteWizard(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
		{
            // Without a current project no dialog is shown, no replacement is added, and
            // ShouldAddItem keeps its existing value.
            if (this.CurrentProject != null)
            {
                string propertyBagInterfaceImpl = string.Empty;

                IContractDialog contractDialog = new ContractDialog();
                // Bags are sorted by Name, and FullName breaks ties between bags with the same
                // name in different namespaces.
                contractDialog.ViewPropertyBag.AvaliablePropertyBags = WizardUtilityMethods.LoadPropertyBags(this, this.CurrentProject).OrderBy(x => x.Name).ThenBy(x => x.FullName).ToList();
                // Enum.Parse needs the template value to be an MVCItemType member name and throws
                // otherwise; a missing dictionary key throws KeyNotFoundException.
                contractDialog.ViewPropertyBag.ContractType = (MVCItemType)Enum.Parse(typeof(MVCItemType), replacementsDictionary[this.FormatDictionaryParameterName("ContractType")]);
                contractDialog.ViewPropertyBag.DialogImage = null;
                contractDialog.ViewPropertyBag.DialogTitle = replacementsDictionary[this.FormatDictionaryParameterName("DialogTitle")];
                contractDialog.ViewPropertyBag.ItemName = replacementsDictionary[this.FormatDictionaryParameterName("rootname")];
                // An empty bag list sets this to false.
                contractDialog.ViewPropertyBag.PropertyBagsExist = contractDialog.ViewPropertyBag.AvaliablePropertyBags.Count > 0;
                contractDialog.ViewPropertyBag.SelectName = "Create Contract";

                // A cancelled or closed dialog sets ShouldAddItem to false instead of adding a
                // replacement.
                if (contractDialog.ShowDialog())
                {
                    if (contractDialog.ViewPropertyBag.ContractUsesPropertyBag)
                    {
                        string propertyBagType = contractDialog.ViewPropertyBag.SelectedPropertyBag.FullName;
                        string propertyBagInterface = string.Empty;

                        // The three view contract types map to IViewPropertyBag, the three
                        // controller contract types map to IControllerPropertyBag, and the model
                        // contract maps to IModelPropertyBag.
                        switch (contractDialog.ViewPropertyBag.ContractType)
                        {
                            case MVCItemType.ViewWindowContract:
                            case MVCItemType.ViewPageContract:
                            case MVCItemType.ViewUserControlContract:
                                propertyBagInterface = "IViewPropertyBag";
                                break;
                            case MVCItemType.WindowControllerContract:
                            case MVCItemType.PageControllerContract:
                            case MVCItemType.UserControlControllerContract:
                                propertyBagInterface = "IControllerPropertyBag";
                                break;
                            case MVCItemType.ModelContract:
                                propertyBagInterface = "IModelPropertyBag";
                                break;
                        }

                        // For example a view contract with bag My.Bags.MainBag gives ",
                        // IViewPropertyBag<My.Bags.MainBag>"; the leading comma appends it to an
                        // existing base list. An item type outside the switch leaves the interface
                        // name empty.
                        propertyBagInterfaceImpl = string.Format(", {0}<{1}>", propertyBagInterface, propertyBagType);
                    }

                    // Added on every accepted dialog, as an empty string when no bag was chosen,
                    // so the template placeholder is still replaced; Add throws if the key is
                    // already present.
                    replacementsDictionary.Add(this.FormatDictionaryParameterName("PropertyBagInterface"), propertyBagInterfaceImpl);
                }
                else
                    this.ShouldAddItem = false;
            }
		}
	}
}
