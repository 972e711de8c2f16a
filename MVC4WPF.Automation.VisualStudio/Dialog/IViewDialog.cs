using MVC4WPF.Automation.Dialog;

namespace MVC4WPF.Automation.VisualStudio.Dialog
{
    /// <summary>
    /// Interface representing the dialog that allows for the selection of the view's contracts
    /// </summary>
    public interface IViewDialog : IDialogBase, IViewPropertyBag<ViewDialogPropertyBag>
    {
    }
}
