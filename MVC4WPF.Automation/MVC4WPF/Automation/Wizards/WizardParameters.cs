/*
 * Defines the string keys for wizard parameters as constants, so each key has one spelling
 * wherever it is used. Each value is its constant's name in Pascal case. The keys come in groups:
 * template and dialog identity, the view, controller and base types, a template-name key and a
 * matching content key for each generated code piece, contract names, and model-event variants.
 */
namespace MVC4WPF.Automation.Wizards
{
    public static class WizardParameters
    {
        public const string TEMPLATENAME = "TemplateName";
        public const string TEMPLATEVERSION = "TemplateVersion";
        public const string DIALOGTITLE = "DialogTitle";
        public const string CONTRACTTYPE = "ContractType";
        public const string VIEWTYPE = "ViewType";
        public const string CONTROLLERTYPE = "ControllerType";
        public const string BASETYPE = "BaseType";
        public const string CONTRACTBASETYPE = "ContractBaseType";
        public const string PROPERTYBAGINTERFACE = "PropertyBagInterface";
        public const string DISPLAYTITLE = "DisplayTitle";
        /// <summary>
        /// The eight template-name keys here pair by stem with the eight template-content keys that
        /// follow, for example PropertyTemplateName with PropertyTemplateContent.
        /// </summary>
        public const string PROPERTYTEMPLATENAME = "PropertyTemplateName";
        public const string EVENTTEMPLATENAME = "EventTemplateName";
        public const string METHODTEMPLATENAME = "MethodTemplateName";
        public const string RELEASEPROPERTYTEMPLATENAME = "ReleasePropertyTemplateName";
        public const string RELEASEEVENTTEMPLATENAME = "ReleaseEventTemplateName";
        public const string SUBSCRIBETOEVENTTEMPLATENAME = "SubscribeToEventTemplateName";
        public const string EVENTHANDLERTEMPLATENAME = "EventHandlerTemplateName";
        public const string RELEASEEVENTHANDLERTEMPLATENAME = "ReleaseEventHandlerTemplateName";
        public const string PROPERTYTEMPLATECONTENT = "PropertyTemplateContent";
        public const string EVENTTEMPLATECONTENT = "EventTemplateContent";
        public const string METHODTEMPLATECONTENT = "MethodTemplateContent";
        public const string RELEASEPROPERTYTEMPLATECONTENT = "ReleasePropertyTemplateContent";
        public const string RELEASEEVENTTEMPLATECONTENT = "ReleaseEventTemplateContent";
        public const string SUBSCRIBETOEVENTTEMPLATECONTENT = "SubscribeToEventTemplateContent";
        public const string EVENTHANDLERTEMPLATECONTENT = "EventHandlerTemplateContent";
        public const string RELEASEEVENTHANDLERTEMPLATECONTENT = "ReleaseEventHandlerTemplateContent";
        /// <summary>
        /// There are four contract-name keys, one per contract role: view, controller, model and
        /// controller-model.
        /// </summary>
        public const string VIEWCONTRACTNAME = "ViewContractName";
        public const string CONTROLLERCONTRACTNAME = "ControllerContractName";
        public const string MODELCONTRACTNAME = "ModelContractName";
        public const string CONTROLLERMODELCONTRACTNAME = "ControllerModelContractName";
        public const string CONTROLLERUSESMODELCONTRACT = "ControllerUsesModelContract";
        /// <summary>
        /// The three model-event name keys pair with the three content keys after them, mirroring
        /// the subscribe, handler and release pairs above.
        /// </summary>
        public const string SUBSCRIBETOMODELEVENTTEMPLATENAME = "SubscribeToModelEventTemplateName";
        public const string MODELEVENTHANDLERTEMPLATENAME = "ModelEventHandlerTemplateName";
        public const string RELEASEMODELEVENTHANDLERTEMPLATENAME = "ReleaseModelEventHandlerTemplateName";
        public const string SUBSCRIBETOMODELEVENTTEMPLATECONTENT = "SubscribeToModelEventTemplateContent";
        public const string MODELEVENTHANDLERTEMPLATECONTENT = "ModelEventHandlerTemplateContent";
        public const string RELEASEMODELEVENTHANDLERTEMPLATECONTENT = "ReleaseModelEventHandlerTemplateContent";
    }
}
