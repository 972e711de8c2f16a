/*
 * Checks three wizard helpers: the template path lookup against a scratch registry key, that every
 * item type has a dialog graphic, and the base type that the property bag wizard puts into the
 * replacements.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TemplateWizard;
using Microsoft.Win32;
using MVC4WPF.Automation;
using MVC4WPF.Automation.Data;
using MVC4WPF.Automation.Dialog;
using MVC4WPF.Automation.VisualStudio.Wizards;
using Xunit;

namespace Tests.Automation
{
    public class WizardTests
    {
        [Fact]
        public void TemplatePathIsReadFromTheVersionsRegistryKey()
        {
            // A random suffix keeps this key apart from any real version's key.
            string version = "Test" + Guid.NewGuid().ToString("N");
            string key = @"Software\MVC4WPF\V" + version;
            using (var written = Registry.LocalMachine.CreateSubKey(key))
            {
                written.SetValue("TemplatePath", "/opt/templates");
            }
            try
            {
                Assert.Equal("/opt/templates", TemplateManager.GetTemplateFilePath(version));
                // A version with no key gives null rather than throwing.
                Assert.Null(TemplateManager.GetTemplateFilePath(version + "Missing"));
            }
            finally
            {
                // Runs even when an assertion fails, so the scratch key never outlives the test.
                Registry.LocalMachine.DeleteSubKeyTree(key);
            }
        }

        [Fact]
        public void EveryItemTypeHasAnImage()
        {
            foreach (MVCItemType itemType in Enum.GetValues(typeof(MVCItemType)))
            {
                Assert.NotNull(DialogGraphics.MVCItemGraphic(itemType));
            }
        }

        [Fact]
        public void PropertyBagWizardSetsTheBaseType()
        {
            var replacements = new Dictionary<string, string>();
            // The wizard is run with null for its automation object and custom parameters; only
            // the replacements dictionary is checked afterwards.
            new MVC4WPFPropertyBagWizard().RunStarted(null, replacements, WizardRunKind.AsNewItem, null);
            Assert.Equal("PropertyBagBase", replacements["$BaseType$"]);
        }
    }
}
