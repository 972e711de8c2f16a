using System.Windows.Media;
using MVC4WPF.Automation.Dialog;

namespace MVC4WPF.Automation.VisualStudio.Dialog
{
    /// <summary>
    /// Interfaces representing dialog that allows for the selection of a contract
    /// </summary>
    public interface IContractDialog : IDialogBase, IViewPropertyBag<ContractDialogPropertyBag>
    {
        /// <summary>
        /// Gets or sets the background brush of the dialog (contract type specific).
        /// </summary>
        /// <value>
        /// The background brush.
        /// </value>
        Brush BackgroundBrush { get; set; }
    }
}
