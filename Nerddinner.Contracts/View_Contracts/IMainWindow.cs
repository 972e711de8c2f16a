using MVC4WPF;
using Nerddinner.Contracts.Property_Bags;

namespace Nerddinner.Contracts.View_Contracts
{
    /// <summary>
    /// The main window: shows the account and dinner panels its bag holds.
    /// </summary>
    public interface IMainWindow : IWPFViewWindow, IViewPropertyBag<MainWindowPropertyBag>
    {
    }
}
