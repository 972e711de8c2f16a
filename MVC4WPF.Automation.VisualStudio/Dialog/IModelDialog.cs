using MVC4WPF.Automation.Dialog;

namespace MVC4WPF.Automation.VisualStudio.Dialog
{
    /// <summary>
    /// Interface representing the dialog that allows for the selection of the model's contracts
    /// </summary>
    public interface IModelDialog : IDialogBase, IViewPropertyBag<ModelDialogPropertyBag>
    {
    }
}
